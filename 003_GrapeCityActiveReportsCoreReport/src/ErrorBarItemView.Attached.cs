namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal abstract partial class ErrorBarItemView
    {
        /// <summary>
        /// The point view the error bar is attached to, set once its agents attach it.
        /// </summary>
        private ICartesianPointView attachedPointView;
    }
}
