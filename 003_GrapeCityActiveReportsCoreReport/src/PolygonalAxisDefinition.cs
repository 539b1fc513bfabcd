namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Definition of an axis of a polygonal (radar) coordinate system. Its views are built by the view builder given, else by PolygonalAxisViewBuilder.
    /// </summary>
    internal class PolygonalAxisDefinition : ChartElement2
    {
        public PolygonalAxisDefinition(ICoordinateSystemDefinition coordinateSystem, IAxis2 axis, GrapeCity.DataVisualization.Chart.Orientation orientation, IAxisViewBuilder viewBuilder)
            : base(coordinateSystem, axis, orientation, viewBuilder ?? new PolygonalAxisViewBuilder())
        {
        }
    }
}
