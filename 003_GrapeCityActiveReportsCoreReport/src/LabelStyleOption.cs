/*
 * Extends the text style options with a padding value, so a label style carries both text
 * formatting and spacing. Padding starts null and is stored without validation. The constructor's
 * JSON element is loaded only after the base has built its own text style defaults, so loaded
 * values override them.
 */
using System;
using System.Text.Json;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class LabelStyleOption : TextStyleOptions, ILabelStyleOption, TextStyle, IChartOption
	{
		private PaddingOption3 paddingValue;
		
		[ValueConverterAttribute(typeof(BoxSpacingConverter), new object[] {false})]
		public PaddingOption3 padding
		{
			get
			{
				return paddingValue;
			}
			
			set
			{
				if (paddingValue != value)
				{
					paddingValue = value;
				}
			}
		}

		public LabelStyleOption(System.Nullable<System.Text.Json.JsonElement> jsonElement = default, System.Nullable<bool> strictMode = default) : base(default(System.Nullable<System.Text.Json.JsonElement>), strictMode)
		{
			paddingValue = null;
			if (jsonElement.HasValue)
			{
				OptionHelper.LoadOptions<LabelStyleOption>(this, jsonElement, strictMode);
			}
		}
	}
}
