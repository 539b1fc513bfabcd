/*
 * Gradient settings: an on/off flag, optional min and max bounds, an optional step unit and a list
 * of palette strings. min, max and unit start null, and palette starts as an empty list, so it can
 * be iterated without a null check. enabled starts from a ChartDataLoader lookup. The unit and
 * palette setters pass their input through validators first, while the other setters store it
 * unchanged. A JSON element given to the constructor is applied after all these defaults.
 */
using System;
using System.Text.Json;
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class EnabledFlag : OptionBase, Gradient, IChartOption
	{
		private bool enabledValue;
		
		private System.Nullable<double> minValue;
		
		private System.Nullable<double> maxValue;
		
		private System.Nullable<double> unitValue;
		
		private System.Collections.Generic.List<string> paletteValue;
		
		[ValueConverterAttribute(typeof(NullableBoolJsonConverter), new object[] {false, true})]
		public bool enabled
		{
			get
			{
				return enabledValue;
			}
			
			set
			{
				if (enabledValue != value)
				{
					enabledValue = value;
				}
			}
		}
		
		[ValueConverterAttribute(typeof(NullableDoubleConverter), new object[] {true})]
		public System.Nullable<double> min
		{
			get
			{
				return minValue;
			}
			
			set
			{
				if (minValue != value)
				{
					minValue = value;
				}
			}
		}
		
		[ValueConverterAttribute(typeof(NullableDoubleConverter), new object[] {true})]
		public System.Nullable<double> max
		{
			get
			{
				return maxValue;
			}
			
			set
			{
				if (maxValue != value)
				{
					maxValue = value;
				}
			}
		}
		
		[ValueConverterAttribute(typeof(NullableDoubleConverter), new object[] {true})]
		[ValidatorAttribute(typeof(NullableDoubleValidator), new object[] {true, 0, null})]
		public System.Nullable<double> unit
		{
			get
			{
				return unitValue;
			}
			
			set
			{
				// NullableDoubleValidator is built with a lower bound from
				// ChartDataLoader.GetDoubleValue(0) and no upper bound, and its flags also come
				// from ChartDataLoader. The checked result replaces value before the comparison,
				// so the stored unit is always the validator's output.
				value = new NullableDoubleValidator(ChartDataLoader.GetIntValue(1) != 0, new System.Nullable<double>(ChartDataLoader.GetDoubleValue(0)), default(System.Nullable<double>), ChartDataLoader.GetIntValue(0) != 0, ChartDataLoader.GetIntValue(0) != 0, ChartDataLoader.GetIntValue(0) != 0, ChartDataLoader.GetIntValue(0) != 0).validate(value, TextResources.DecodeText("", 58326), this);
				if (unitValue != value)
				{
					unitValue = value;
				}
			}
		}
		
		[ValueConverterAttribute(typeof(StringListConverter3), new object[] {true})]
		[ValidatorAttribute(typeof(StringListValidator2), new object[] {true})]
		public System.Collections.Generic.List<string> palette
		{
			get
			{
				return paletteValue;
			}
			
			set
			{
				// StringListValidator2 runs before the comparison, so the list stored is the one
				// it returns. The != on List<string> compares references, so assigning the same
				// list instance again stores nothing new.
				value = new StringListValidator2(ChartDataLoader.GetIntValue(1) != 0).validate(value, TextResources.DecodeText("", 62444), this);
				if (paletteValue != value)
				{
					paletteValue = value;
				}
			}
		}

		/// <summary>
		/// Passing no JSON to the base keeps loading until after the five defaults below are set;
		/// otherwise these assignments would overwrite values read from JSON.
		/// </summary>
		public EnabledFlag(System.Nullable<System.Text.Json.JsonElement> jsonElement = default, System.Nullable<bool> strictMode = default) : base(default(System.Nullable<System.Text.Json.JsonElement>), strictMode)
		{
			enabledValue = ChartDataLoader.GetIntValue(1) != 0;
			minValue = default(System.Nullable<double>);
			maxValue = default(System.Nullable<double>);
			unitValue = default(System.Nullable<double>);
			paletteValue = new System.Collections.Generic.List<string>();
			if (jsonElement.HasValue)
			{
				OptionHelper.LoadOptions<EnabledFlag>(this, jsonElement, strictMode);
			}
		}
	}
}
