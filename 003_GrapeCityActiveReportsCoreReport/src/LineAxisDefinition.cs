namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    // Definition of a line (cartesian) axis. The view builder it hands out when asked builds its view; with none
    // given, that is the line axis view builder.
    internal class LineAxisDefinition : ChartElement2
    {
        public LineAxisDefinition(ICoordinateSystemDefinition coordinateSystem, IAxis2 axis, GrapeCity.DataVisualization.Chart.Orientation orientation, IAxisViewBuilder viewBuilder)
            : base(coordinateSystem, axis, orientation, viewBuilder ?? new LineAxisViewBuilder())
        {
        }
    }
}
