namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Definition of an axis of a radial parallel coordinate system. Its views are built by the view builder given, else by ParallelRadialAxisViewBuilder.
    /// </summary>
    internal class ParallelRadialAxisDefinition : ChartElement2
    {
        public ParallelRadialAxisDefinition(ICoordinateSystemDefinition coordinateSystem, IAxis2 axis, GrapeCity.DataVisualization.Chart.Orientation orientation, IAxisViewBuilder viewBuilder)
            : base(coordinateSystem, axis, orientation, viewBuilder ?? new ParallelRadialAxisViewBuilder())
        {
        }
    }
}
