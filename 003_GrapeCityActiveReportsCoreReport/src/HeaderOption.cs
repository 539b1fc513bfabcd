/*
 * Header settings for a chart element: title text, width, height and maximum height, padding,
 * horizontal and vertical alignment, a background style and a text style. The three size
 * Dimensions pass through validators before being stored. The two style objects are never null:
 * the constructor creates a StyleOption and a TextStyleOptions, and their setters swap a null for
 * a new instance. The other fields start null or take alignment values from ChartDataLoader, and a
 * JSON element given to the constructor is applied last.
 */
using System;
using System.Text.Json;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class HeaderOption : OptionBase, IHeader, IChartOption
	{
		private string titleValue;
		private Dimension heightValue;
		private Dimension maxHeightValue;
		private PaddingOption3 paddingValue;
		private GrapeCity.DataVisualization.Options.HAlign hAlignValue;
		private GrapeCity.DataVisualization.Options.VAlign vAlignValue;
		private BackgroundStyle styleValue;
		private TextStyle textStyleValue;
		private Dimension widthValue;
		
		[ValueConverterAttribute(typeof(ValueOptionJsonConverter), new object[] {false, 0, 1, true, false})]
		[ValidatorAttribute(typeof(ValueOptionValidator2), new object[] {false})]
		public Dimension width
		{
			get
			{
				return widthValue;
			}
			
			set
			{
				// Width is checked by ValueOptionValidator2, unlike height and maxHeight, which
				// use RangeValueValidator. The validated result is what gets compared and stored.
				value = new ValueOptionValidator2(ChartDataLoader.GetIntValue(0) != 0).validate(value, TextResources.DecodeText("", 59171), this);
				if (widthValue != value)
				{
					widthValue = value;
				}
			}
		}
		
		[ValueConverterAttribute(typeof(StringConverter), new object[] {true})]
		public string title
		{
			get
			{
				return titleValue;
			}
			
			set
			{
				if (titleValue != value)
				{
					titleValue = value;
				}
			}
		}
		
		[ValueConverterAttribute(typeof(ValueOptionTypedJsonConverter), new object[] {false, 0, 1, true, false})]
		[ValidatorAttribute(typeof(RangeValueValidator), new object[] {false, 0, 1})]
		public Dimension height
		{
			get
			{
				return heightValue;
			}
			
			set
			{
				// RangeValueValidator is built with bounds from ChartDataLoader.GetDoubleValue(0)
				// and GetIntValue(1), with its flags from further lookups. The validator's return
				// value, not the raw input, becomes the stored height.
				value = new RangeValueValidator(ChartDataLoader.GetIntValue(0) != 0, new System.Nullable<double>(ChartDataLoader.GetDoubleValue(0)), new System.Nullable<double>(ChartDataLoader.GetIntValue(1)), ChartDataLoader.GetIntValue(0) != 0, ChartDataLoader.GetIntValue(0) != 0, ChartDataLoader.GetIntValue(0) != 0).validate(value, TextResources.DecodeText("", 62036), this);
				if (heightValue != value)
				{
					heightValue = value;
				}
			}
		}
		
		[ValueConverterAttribute(typeof(ValueOptionTypedJsonConverter), new object[] {false, 0, 1, true, false})]
		[ValidatorAttribute(typeof(RangeValueValidator), new object[] {false, 0, 1})]
		public Dimension maxHeight
		{
			get
			{
				return maxHeightValue;
			}
			
			set
			{
				// The validator is set up the same way as for height; only the TextResources text
				// passed to validate differs.
				value = new RangeValueValidator(ChartDataLoader.GetIntValue(0) != 0, new System.Nullable<double>(ChartDataLoader.GetDoubleValue(0)), new System.Nullable<double>(ChartDataLoader.GetIntValue(1)), ChartDataLoader.GetIntValue(0) != 0, ChartDataLoader.GetIntValue(0) != 0, ChartDataLoader.GetIntValue(0) != 0).validate(value, TextResources.DecodeText("", 59876), this);
				if (maxHeightValue != value)
				{
					maxHeightValue = value;
				}
			}
		}
		
		[ValueConverterAttribute(typeof(BoxSpacingConverter), new object[] {false})]
		public PaddingOption3 padding
		{
			get
			{
				return paddingValue;
			}
			
			set
			{
				// Padding is stored without validation and may be null; the constructor leaves it
				// null.
				if (paddingValue != value)
				{
					paddingValue = value;
				}
			}
		}
		
		[ValueConverterAttribute(typeof(NullableIntJsonConverter), new object[] {true, typeof(GrapeCity.DataVisualization.Options.HAlign), GrapeCity.DataVisualization.Options.HAlign.Center})]
		public GrapeCity.DataVisualization.Options.HAlign hAlign
		{
			get
			{
				return hAlignValue;
			}
			
			set
			{
				if (hAlignValue != value)
				{
					hAlignValue = value;
				}
			}
		}
		
		[ValueConverterAttribute(typeof(NullableIntJsonConverter), new object[] {true, typeof(GrapeCity.DataVisualization.Options.VAlign), GrapeCity.DataVisualization.Options.VAlign.Middle})]
		public GrapeCity.DataVisualization.Options.VAlign vAlign
		{
			get
			{
				return vAlignValue;
			}
			
			set
			{
				if (vAlignValue != value)
				{
					vAlignValue = value;
				}
			}
		}
		
		[ValueConverterAttribute(typeof(ObjectConverter), new object[] {true, "_StyleOption", false, false, GrapeCity.DataVisualization.Chart.ErrorCode.StyleRequired})]
		public BackgroundStyle style
		{
			get
			{
				return styleValue;
			}
			
			set
			{
				// The null replacement sits inside the inequality check. When a style is already
				// stored and null is assigned, a fresh default StyleOption replaces it, so any
				// earlier style settings are dropped rather than kept.
				if (styleValue != value)
				{
					if (value == null)
					{
						value = new StyleOption(default(System.Nullable<System.Text.Json.JsonElement>), default(System.Nullable<bool>));
					}
					styleValue = value;
				}
			}
		}
		
		[ValueConverterAttribute(typeof(ObjectConverter), new object[] {false, "_TextStyleOption"})]
		public TextStyle textStyle
		{
			get
			{
				return textStyleValue;
			}
			
			set
			{
				// Same rule as style: a null text style becomes a new default TextStyleOptions,
				// discarding the previous settings.
				if (textStyleValue != value)
				{
					if (value == null)
					{
						value = new TextStyleOptions(default(System.Nullable<System.Text.Json.JsonElement>), default(System.Nullable<bool>));
					}
					textStyleValue = value;
				}
			}
		}

		/// <summary>
		/// The two style objects are created here because their setters cannot turn a null field
		/// into an instance when null is assigned: with both sides null, the inequality check skips
		/// the body. The base gets no JSON so loading follows these defaults.
		/// </summary>
		public HeaderOption(System.Nullable<System.Text.Json.JsonElement> jsonElement = default, System.Nullable<bool> strictMode = default) : base(default(System.Nullable<System.Text.Json.JsonElement>), strictMode)
		{
			titleValue = null;
			heightValue = null;
			maxHeightValue = null;
			paddingValue = null;
			hAlignValue = (GrapeCity.DataVisualization.Options.HAlign)ChartDataLoader.GetIntValue(1);
			vAlignValue = (GrapeCity.DataVisualization.Options.VAlign)ChartDataLoader.GetIntValue(1);
			styleValue = new StyleOption(default(System.Nullable<System.Text.Json.JsonElement>), default(System.Nullable<bool>));
			textStyleValue = new TextStyleOptions(default(System.Nullable<System.Text.Json.JsonElement>), default(System.Nullable<bool>));
			widthValue = null;
			if (jsonElement.HasValue)
			{
				OptionHelper.LoadOptions<HeaderOption>(this, jsonElement, strictMode);
			}
		}
	}
}
