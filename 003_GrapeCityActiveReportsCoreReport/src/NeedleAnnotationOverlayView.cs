namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Line annotation overlay view which describes a needle annotation element.
    /// </summary>
    internal class NeedleAnnotationOverlayView :
        LineAnnotationOverlayView
    {
        /// <summary>
        /// Constructor method.
        /// </summary>
        /// <param name="plotDefinition">Plot definition.</param>
        /// <param name="meedleOption">Needle overlay option.</param>
        public NeedleAnnotationOverlayView(ICartesianPlotView plotDefinition, NeedleOverlayView meedleOption) : base(plotDefinition, meedleOption)
        {

        }

        /// <summary>
        /// The needle annotation overlay option.
        /// </summary>
        public NeedleOverlayView _meedleAnnotationOverlayDefinition()
        {
            return definition as NeedleOverlayView;
        }
    }
}
