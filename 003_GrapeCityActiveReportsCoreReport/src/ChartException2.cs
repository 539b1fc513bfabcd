/*
 * Chart exception whose message text comes from ErrorMessages, looked up by a code read through
 * ChartDataLoader; the given code and arguments go to the base.
 */
using ErrorCode = GrapeCity.DataVisualization.Chart.ErrorCode;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class ChartException2 : ChartException
    {
        public ChartException2(ErrorCode code, params object[] args) : base(ErrorMessages._errorMessage((ErrorCode)ChartDataLoader.GetIntValue(3)), code, args)
        {
        }
    }
}
