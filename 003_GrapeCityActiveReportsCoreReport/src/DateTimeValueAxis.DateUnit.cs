using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal partial class DateTimeValueAxis
    {
        private static readonly DateMode[] DateUnitModes = { DateMode.Year, DateMode.Month, DateMode.Week, DateMode.Day, DateMode.Hour, DateMode.Minute, DateMode.Second };

        /// <summary>
        /// The coarsest date mode of which the unit (in milliseconds) holds at least one whole step; below a
        /// second, milliseconds.
        /// </summary>
        private DateMode? _calculateDateUnitMode(double unit, double min)
        {
            foreach (DateMode mode in DateUnitModes)
            {
                if (unit >= this._getDateValue(1.0, mode))
                    return mode;
            }
            return DateMode.MilliSecond;
        }
    }
}
