/*
 * A gradient stop position made of a keyword and a numeric offset. Both fields start from
 * ChartDataLoader lookups and can then be overwritten by a JSON element handed to the constructor.
 * Neither setter validates; each stores any value that differs from the current one.
 */
using System;
using System.Text.Json;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class GradientPositionItem : OptionBase, IGradientStopPosition, IChartOption
	{
		private GrapeCity.DataVisualization.Options.GradientPositionKeyword keywordValue;
		
		private double offsetValue;
		
		[ValueConverterAttribute(typeof(NullableIntJsonConverter), new object[] {true, typeof(GrapeCity.DataVisualization.Options.GradientPositionKeyword), GrapeCity.DataVisualization.Options.GradientPositionKeyword.Center})]
		public GrapeCity.DataVisualization.Options.GradientPositionKeyword keyword
		{
			get
			{
				return keywordValue;
			}
			
			set
			{
				if (keywordValue != value)
				{
					keywordValue = value;
				}
			}
		}
		
		[ValueConverterAttribute(typeof(NullableDoubleConverter), new object[] {true, 0})]
		public double offset
		{
			get
			{
				return offsetValue;
			}
			
			set
			{
				if (offsetValue != value)
				{
					offsetValue = value;
				}
			}
		}

		/// <summary>
		/// The base receives no JSON so that the load below runs after the keyword and offset
		/// defaults are assigned, not before them.
		/// </summary>
		public GradientPositionItem(System.Nullable<System.Text.Json.JsonElement> jsonElement = default, System.Nullable<bool> strictMode = default) : base(default(System.Nullable<System.Text.Json.JsonElement>), strictMode)
		{
			keywordValue = (GrapeCity.DataVisualization.Options.GradientPositionKeyword)ChartDataLoader.GetIntValue(0);
			offsetValue = ChartDataLoader.GetDoubleValue(0);
			if (jsonElement.HasValue)
			{
				OptionHelper.LoadOptions<GradientPositionItem>(this, jsonElement, strictMode);
			}
		}
	}
}
