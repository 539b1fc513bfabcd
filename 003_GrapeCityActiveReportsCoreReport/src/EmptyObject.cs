/*
 * An animation option whose scale is a Dimension that is never left null. Both the constructor and
 * the setter fall back to a new LengthValue whose type and number come from ChartDataLoader
 * lookups. A JSON element given to the constructor is loaded after that default is in place, so
 * loaded values replace it.
 */
using System;
using System.Text.Json;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class EmptyObject : Animation, IScaledAnimation, IAnimation, IChartOption
	{
		private Dimension scaleValue;
		
		[ValueConverterAttribute(typeof(ValueOptionTypedJsonConverter), new object[] {false, 0, null, true, false})]
		[ValidatorAttribute(typeof(ValueOptionValidator), new object[] {false})]
		public Dimension scale
		{
			get
			{
				return scaleValue;
			}
			
			set
			{
				// The value goes through ValueOptionValidator first, and the validator's result,
				// not the raw input, is what gets compared and stored.
				value = new ValueOptionValidator(ChartDataLoader.GetIntValue(0) != 0).validate(value, TextResources.DecodeText("", 59909), this);
				if (scaleValue != null && scaleValue == value)
				{
					return;
				}
				Dimension result = value;
				// A null scale, whether it was passed in or returned by the validator, is replaced
				// by a new LengthValue built the same way as the constructor default. Readers of
				// scale therefore need no null check.
				if (result == null)
				{
					result = new LengthValue(default(System.Nullable<System.Text.Json.JsonElement>), default(System.Nullable<bool>)){ @type = (GrapeCity.DataVisualization.Options.ValueOptionType)ChartDataLoader.GetIntValue(3), value = ChartDataLoader.GetDoubleValue(32) };
				}
				scaleValue = result;
			}
		}
		
		public override double startDelay
		{
			get
			{
				return startDelayValue;
			}
			
			set
			{
				startDelayValue = ChartDataLoader.GetDoubleValue(0);
			}
		}

		public EmptyObject(System.Nullable<System.Text.Json.JsonElement> jsonElement = default, System.Nullable<bool> strictMode = default) : base(default(System.Nullable<System.Text.Json.JsonElement>), strictMode)
		{
			scaleValue = new LengthValue(default(System.Nullable<System.Text.Json.JsonElement>), default(System.Nullable<bool>)){ @type = (GrapeCity.DataVisualization.Options.ValueOptionType)ChartDataLoader.GetIntValue(3), value = ChartDataLoader.GetDoubleValue(32) };
			if (jsonElement.HasValue)
			{
				OptionHelper.LoadOptions<EmptyObject>(this, jsonElement, strictMode);
			}
		}
	}
}
