/*
 * Validates a Dimension by its unit. Percentages are clamped between two constants. Negative
 * pixels are clamped to a constant pixel value. Auto is accepted only with the one allowed value;
 * any other Auto value is replaced by a fresh Auto LengthValue that uses this validator's
 * defaultStrictMode. Other units are rejected as null, and every correction is reported through
 * ValidateBounds.
 */
using System;
using System.Text.Json;
using GrapeCity.DataVisualization.Chart;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class ValueOptionValidator2: ValidatorBase<Dimension>
	{
		public ValueOptionValidator2(global::System.Boolean strictMode = true) : base(strictMode) { } 
		public override Dimension validate(Dimension option, global::System.String path, object owner)
		{
			if(option == null)
			{
				return null;
			}
			if(option.type == GrapeCity.DataVisualization.Options.ValueOptionType.Percentage)
			{
				// The lower bound is checked before the upper one, so each value hits at most one
				// correction.
				if(option.value < ChartDataLoader.GetDoubleValue(0))
				{
					ValidateBounds(option, ChartDataLoader.GetIntValue(1) != 0, path, owner);
					return ValueOptionFactory._percentageValueOption(ChartDataLoader.GetDoubleValue(0));
				}
				if(option.value > ChartDataLoader.GetDoubleValue(1))
				{
					ValidateBounds(option, ChartDataLoader.GetIntValue(1) != 0, path, owner);
					return ValueOptionFactory._percentageValueOption(ChartDataLoader.GetDoubleValue(1));
				}
				return option;
			}
			if(option.type == GrapeCity.DataVisualization.Options.ValueOptionType.Pixel)
			{
				if(option.value >= ChartDataLoader.GetDoubleValue(0))
				{
					return option;
				}
				ValidateBounds(option, ChartDataLoader.GetIntValue(1) != 0, path, owner);
				return ValueOptionFactory._pixelValueOption(ChartDataLoader.GetDoubleValue(0));
			}
			// An Auto dimension is valid only with the exact constant value.
			if(option.type == GrapeCity.DataVisualization.Options.ValueOptionType.Auto)
			{
				if(option.value == ChartDataLoader.GetDoubleValue(0))
				{
					return option;
				}
				ValidateBounds(option, ChartDataLoader.GetIntValue(1) != 0, path, owner);
				// The replacement is built directly rather than through ValueOptionFactory, so
				// that it carries the Auto type and this validator's strict mode.
				return new LengthValue(null, this.defaultStrictMode){type = GrapeCity.DataVisualization.Options.ValueOptionType.Auto, value = ChartDataLoader.GetDoubleValue(0)};
			}
			// Unsupported units are reported and rejected with no substitute value.
			ValidateBounds(option, ChartDataLoader.GetIntValue(0) != 0, path, owner);
			return null;
		}
	}
}
