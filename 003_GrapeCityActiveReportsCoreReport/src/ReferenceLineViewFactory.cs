namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Reference line overlay that creates its view for bar point plots.
    /// </summary>
    internal class ReferenceLineViewFactory : ReferenceLineOverlay
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="owner"></param>
        /// <param name="definition"></param>
        public ReferenceLineViewFactory(IPlotDefinition2 owner, ReferenceLineOption definition)
            : base(owner, definition)
        {
        }

        /// <summary>
        /// Creates the overlay view.
        /// </summary>
        public override IOverlayViewBase _buildOverlayView(IPlotViewBase environment)
        {
            if (environment is IBarPointView plotView)
            {
                return new ReferenceLineOverlayView(plotView, this);
            }
            return null;
        }
    }
}
