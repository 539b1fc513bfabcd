/*
 * An image annotation option holding an optional width, height and rotation angle plus an image
 * source string. Its type reports the typeName set in the constructor. Width, height and source
 * are validated before storing, while angle is stored unchecked. All four start unset, and a JSON
 * element passed to the constructor is loaded after typeName and these defaults are assigned.
 */
using System;
using System.Text.Json;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class ImageAnnotation : Annotation2, IImageLabel, IAnnotation2, ConditionOption, IChartOption
	{
		private System.Nullable<double> widthValue;
		
		private System.Nullable<double> heightValue;
		
		private System.Nullable<double> angleValue;
		
		private string sourceValue;
		
		/// <summary>
		/// The type getter returns typeName from the base, and the setter discards its input. Any
		/// assignment, including one from loaded JSON, leaves the type that the constructor set.
		/// </summary>
		[ValueConverterAttribute(typeof(StringConverter), new object[] {true})]
		public override string type
		{
			get
			{
				return typeName;
			}
			
			set
			{
			}
		}
		
		[ValueConverterAttribute(typeof(NullableDoubleConverter2), new object[] {true})]
		[ValidatorAttribute(typeof(NullableDoubleValidator), new object[] {false, 0, null, true})]
		public System.Nullable<double> height
		{
			get
			{
				return heightValue;
			}
			
			set
			{
				// Height and width share one validator setup: a lower bound from
				// ChartDataLoader.GetDoubleValue(0), no upper bound, and flags from
				// ChartDataLoader. Only the TextResources text passed to validate differs.
				value = new NullableDoubleValidator(ChartDataLoader.GetIntValue(0) != 0, new System.Nullable<double>(ChartDataLoader.GetDoubleValue(0)), default(System.Nullable<double>), ChartDataLoader.GetIntValue(1) != 0, ChartDataLoader.GetIntValue(0) != 0, ChartDataLoader.GetIntValue(0) != 0, ChartDataLoader.GetIntValue(0) != 0).validate(value, TextResources.DecodeText("", 62470), this);
				if (heightValue != value)
				{
					heightValue = value;
				}
			}
		}
		
		[ValueConverterAttribute(typeof(NullableDoubleConverter2), new object[] {true})]
		[ValidatorAttribute(typeof(NullableDoubleValidator), new object[] {false, 0, null, true})]
		public System.Nullable<double> width
		{
			get
			{
				return widthValue;
			}
			
			set
			{
				value = new NullableDoubleValidator(ChartDataLoader.GetIntValue(0) != 0, new System.Nullable<double>(ChartDataLoader.GetDoubleValue(0)), default(System.Nullable<double>), ChartDataLoader.GetIntValue(1) != 0, ChartDataLoader.GetIntValue(0) != 0, ChartDataLoader.GetIntValue(0) != 0, ChartDataLoader.GetIntValue(0) != 0).validate(value, TextResources.DecodeText("", 62246), this);
				if (widthValue != value)
				{
					widthValue = value;
				}
			}
		}
		
		[ValueConverterAttribute(typeof(NullableDoubleConverter), new object[] {true})]
		public System.Nullable<double> angle
		{
			get
			{
				return angleValue;
			}
			
			set
			{
				// When angle is unset, the value is stored directly; otherwise only a different
				// value replaces it. Either way the field ends up equal to value.
				if (!angleValue.HasValue || angleValue != value)
				{
					angleValue = value;
				}
			}
		}
		
		[ValueConverterAttribute(typeof(StringConverter), new object[] {true})]
		[ValidatorAttribute(typeof(StringValidator), new object[] {false, true, false})]
		public string source
		{
			get
			{
				return sourceValue;
			}
			
			set
			{
				// StringValidator, built with three flags from ChartDataLoader, checks the source
				// before it is compared and stored.
				value = new StringValidator(ChartDataLoader.GetIntValue(0) != 0, ChartDataLoader.GetIntValue(1) != 0, ChartDataLoader.GetIntValue(0) != 0).validate(value, TextResources.DecodeText("", 63552), this);
				if (sourceValue != value)
				{
					sourceValue = value;
				}
			}
		}

		public ImageAnnotation(System.Nullable<System.Text.Json.JsonElement> jsonElement = default, System.Nullable<bool> strictMode = default) : base(default(System.Nullable<System.Text.Json.JsonElement>), strictMode)
		{
			// typeName is fixed here, before loading. Because the type setter ignores its input,
			// JSON cannot change it afterwards.
			typeName = TextResources.DecodeText("", 58074);
			widthValue = default(System.Nullable<double>);
			heightValue = default(System.Nullable<double>);
			angleValue = default(System.Nullable<double>);
			sourceValue = null;
			if (jsonElement.HasValue)
			{
				OptionHelper.LoadOptions<ImageAnnotation>(this, jsonElement, strictMode);
			}
		}
	}
}
