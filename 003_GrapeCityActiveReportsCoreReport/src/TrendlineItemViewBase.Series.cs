namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal abstract partial class TrendlineItemViewBase
    {
        /// <summary>
        /// The series view of the trendline's slice, kept when the slice has one.
        /// </summary>
        private ICartesianSeriesView _series;
    }
}
