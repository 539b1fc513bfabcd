/*
 * Extracts an axis's constant minimum and maximum for building ordinal scales, and exposes a
 * shared default builder instance.
 */
using GrapeCity.ActiveReports;
using chartAxisScaleRangeType = GrapeCity.DataVisualization.Options.ValueOptionType;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal partial class OrdinalAxisScaleBuilder : IAxisBuilder
    {
        private double? GetMinimum(IAxis2 axis)
        {
            double? result = null;
            if (axis.min != null)
            {
                // Only Constant bounds count; a missing bound or any other option type yields
                // null, meaning no fixed bound.
                if (axis.min.type == chartAxisScaleRangeType.Constant)
                    result = axis.min.value;
            }
            return result;
        }
        private double? GetMaximum(IAxis2 axis)
        {
            double? result = null;
            if (axis.max != null)
            {
                if (axis.max.type == chartAxisScaleRangeType.Constant)
                    result = axis.max.value;
            }
            return result;
        }

        public static readonly OrdinalAxisScaleBuilder defaultOrdinalAxisScaleBuilder = new OrdinalAxisScaleBuilder();
    }
}
