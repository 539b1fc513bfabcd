/*
 * Checks a Dimension against optional bounds that depend on its unit. Percentages are clamped to
 * min and max, each inclusive or exclusive. Pixels must be non-negative, or strictly positive when
 * positiveOnly is set. Other units are reported and rejected. Out-of-range values are reported,
 * then replaced or nulled as each branch decides.
 */
using System;
using System.Text.Json;
using GrapeCity.DataVisualization.Chart;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	// Validate Size option.
	internal class RangeValueValidator: ValidatorBase<Dimension>
	{
		private readonly global::System.Nullable<global::System.Double> min;
		private readonly global::System.Nullable<global::System.Double> max;
		private readonly global::System.Boolean excludeMin;
		private readonly global::System.Boolean excludeMax;
		private readonly global::System.Boolean positiveOnly;
		public RangeValueValidator(global::System.Boolean strictMode, global::System.Nullable<global::System.Double> min = default(global::System.Nullable<global::System.Double>), global::System.Nullable<global::System.Double> max = default(global::System.Nullable<global::System.Double>), global::System.Boolean excludeMin = default(global::System.Boolean), global::System.Boolean excludeMax = default(global::System.Boolean), global::System.Boolean positiveOnly = default(global::System.Boolean)) : base(strictMode) { this.min = min; this.max = max; this.excludeMin = excludeMin; this.excludeMax = excludeMax; this.positiveOnly = positiveOnly; } 
		public override Dimension validate(Dimension option, global::System.String path, object owner)
		{
			if(option == null)
			{
				return null;
			}
			if(option.type == GrapeCity.DataVisualization.Options.ValueOptionType.Percentage)
			{
				if(min.HasValue)
				{
					// The comparison with the nullable bound is lifted. With excludeMin, a value
					// equal to min also fails the check.
					if(excludeMin ? option.value <= min : min > option.value)
					{
						ValidateBounds(option, ChartDataLoader.GetIntValue(1) != 0, path, owner);
						// With min 0, max 1, both bounds inclusive, a percentage of -0.2 hits this
						// branch and becomes a percentage of 0, and 1.5 hits the max branch below
						// and becomes 1.
						return ValueOptionFactory._percentageValueOption(min.Value);
					}
				}
				// The max check runs only after min passes, so at most one bound is ever reported.
				if(max.HasValue)
				{
					if(excludeMax ? option.value >= max : max < option.value)
					{
						ValidateBounds(option, ChartDataLoader.GetIntValue(1) != 0, path, owner);
						return ValueOptionFactory._percentageValueOption(max.Value);
					}
				}
				return option;
			}
			if(option.type == GrapeCity.DataVisualization.Options.ValueOptionType.Pixel)
			{
				// Under positiveOnly, zero and negative pixels get a different error and are
				// rejected, not clamped.
				if(positiveOnly)
				{
					if(option.value > ChartDataLoader.GetDoubleValue(0))
					{
						return option;
					}
					// The error shows the original option when one is set, otherwise the numeric
					// value.
					ReportErrors(option.option().HasValue ? (object)option.option() : (object)option.value, path, owner, ErrorCode.ChartOption_Invalid_Value_Not_Greater_Than_Zero);
					return null;
				}
				if(option.value >= ChartDataLoader.GetDoubleValue(0))
				{
					return option;
				}
				ReportErrors(option.option().HasValue ? (object)option.option() : (object)option.value, path, owner, ErrorCode.ChartOption_Invalid_Value_Less_Than_Zero);
				// Without positiveOnly, a negative pixel value is reported and replaced with a
				// constant pixel option.
				return ValueOptionFactory._pixelValueOption(ChartDataLoader.GetDoubleValue(0));
			}
			// Units other than percentage and pixel are reported and rejected.
			ValidateBounds(option, ChartDataLoader.GetIntValue(0) != 0, path, owner);
			return null;
		}
	}
}
