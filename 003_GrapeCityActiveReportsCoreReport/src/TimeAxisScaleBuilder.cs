/*
 * Chooses the date-time scale for an axis. build reads constant minimum and maximum bounds from
 * the axis. It creates a DerivedAxisScale when either bound is set, and a plain DateTimeValueAxis
 * otherwise.
 */
using GrapeCity.ActiveReports;
using chartAxisScaleRangeType = GrapeCity.DataVisualization.Options.ValueOptionType;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class TimeAxisScaleBuilder : IAxisBuilder
    {
        public IAxisScale2 build(IAxis2 axis, ITickValueBuilder tickBuilder, IAxisScale scale=null, AxisUpdateCallback callback=null)
        {
            double? min = this.GetMinimum(axis);
            double? max = this.GetMaximum(axis);
            // The scale argument goes through an as cast, so one that is not an
            // IDateScaleCalculator reaches the axis as null.
            if (min.HasValue || max.HasValue)
                return new DerivedAxisScale(min, max, scale as IDateScaleCalculator, tickBuilder);
            else
                return new DateTimeValueAxis(scale as IDateScaleCalculator, tickBuilder);
        }

        private double? GetMinimum(IAxis2 axis)
        {
            double? result = null;
            if (axis.min != null)
            {
                // Bounds of any type other than Constant are ignored and leave the result null.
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

        /// <summary>
        /// The builder holds no instance state, so one shared instance can serve any axis.
        /// </summary>
        public static readonly TimeAxisScaleBuilder defaultTimeAxisScaleBuilder = new TimeAxisScaleBuilder();
    }

}
