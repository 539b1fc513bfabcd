namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Definition of an axis of a rectangular (cartesian) coordinate system. Its views are built by the view builder given, else by DefaultAxisViewBuilder.
    /// </summary>
    internal class CartesianAxisDefinition : ChartElement2
    {
        public CartesianAxisDefinition(ICoordinateSystemDefinition coordinateSystem, IAxis2 axis, GrapeCity.DataVisualization.Chart.Orientation orientation, IAxisViewBuilder viewBuilder)
            : base(coordinateSystem, axis, orientation, viewBuilder ?? new DefaultAxisViewBuilder())
        {
        }
    }
}
