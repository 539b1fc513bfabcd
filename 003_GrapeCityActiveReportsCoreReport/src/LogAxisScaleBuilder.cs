/*
 * Supplies a shared default LogAxisScaleBuilder and helpers that read an axis's explicit bounds.
 * Unlike the linear builder, GetMin and GetMax accept a bound only when its type, cast to int, is
 * 0 and also differs from ChartDataLoader.GetIntValue(1). Any other case returns null.
 */
using GrapeCity.ActiveReports.Core.Data.ExpressionInfo.Internal.Resolvers;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal partial class LogAxisScaleBuilder : IAxisBuilder
    {
        public static readonly LogAxisScaleBuilder defaultLogAxisScaleBuilder = new LogAxisScaleBuilder();

        private double? GetMin(IAxis2 axis)
        {
            double? result = default;
            if (axis.min != null && (int)axis.min.type == 0 && (int)axis.min.type != ChartDataLoader.GetIntValue(1))
            {
                result = new double?(axis.min.value);
            }
            return result;
        }

        /// <summary>
        /// Applies the same rules as GetMin to axis.max.
        /// </summary>
        private double? GetMax(IAxis2 axis)
        {
            double? result = default;
            if (axis.max != null && (int)axis.max.type == 0 && (int)axis.max.type != ChartDataLoader.GetIntValue(1))
            {
                result = new double?(axis.max.value);
            }
            return result;
        }
    }
}
