namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Definition of an axis of a radial or polar coordinate system. Its views are built by the view builder given, else by DefaultRadialAxisViewBuilder.
    /// </summary>
    internal class RadialAxisDefinition : ChartElement2
    {
        public RadialAxisDefinition(ICoordinateSystemDefinition coordinateSystem, IAxis2 axis, GrapeCity.DataVisualization.Chart.Orientation orientation, IAxisViewBuilder viewBuilder)
            : base(coordinateSystem, axis, orientation, viewBuilder ?? new DefaultRadialAxisViewBuilder())
        {
        }
    }
}
