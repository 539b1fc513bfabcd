using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Tells whether an axis is logarithmic and which base it uses (10 when the axis option sets none).
    /// </summary>
    internal static class LogAxisHelper
    {
        public static bool _isLogAxis(IAxisView axisView)
        {
            return axisView != null && axisView._getScaleType() == ValueScaleType.Log;
        }

        public static double? _getLogBase(IAxisView axisView)
        {
            double? logBase = axisView._getDefinition()._option.logBase;
            return logBase.HasValue ? logBase : 10;
        }
    }
}
