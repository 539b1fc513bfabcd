namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Definition of an axis of a parallel coordinate system. Its views are built by the view builder given, else by AxisViewFactory.
    /// </summary>
    internal class ParallelAxisDefinition : ChartElement2
    {
        public ParallelAxisDefinition(ICoordinateSystemDefinition coordinateSystem, IAxis2 axis, GrapeCity.DataVisualization.Chart.Orientation orientation, IAxisViewBuilder viewBuilder)
            : base(coordinateSystem, axis, orientation, viewBuilder ?? new AxisViewFactory())
        {
        }
    }
}
