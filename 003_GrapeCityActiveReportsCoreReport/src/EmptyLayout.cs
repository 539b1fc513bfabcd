namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Layout of a coordinate system that has no axes to place: its plots take the whole rectangle given.
    /// </summary>
    internal class EmptyLayout : ICoordinateSystemLayoutPolicy
    {
        public IPlotRects _layoutCoordinateSystem(IRenderSurface surface, IRectangle rectangle, IRenderState state, ICoordinateSystemView coordinateSystemView)
        {
            return new PlotCoordinateSystem(rectangle.clone(), rectangle.clone());
        }
    }
}
