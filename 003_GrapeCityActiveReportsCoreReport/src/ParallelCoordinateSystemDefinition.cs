namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Definition of a parallel coordinate system (vertical or horizontal parallel axes, by its type). Its views are
    /// built by the view builder given, else by ParallelXyViewBuilder.
    /// </summary>
    internal class ParallelCoordinateSystemDefinition : ParallelAxisHost
    {
        public ParallelCoordinateSystemDefinition(IPlotAreaDefinition plotArea, string coordinateSystemType, GrapeCity.DataVisualization.Options.HAlign? horizontalAlignment, GrapeCity.DataVisualization.Options.VAlign? verticalAlignment, ICoordinateSystemViewBuilder viewBuilder)
            : base(plotArea, coordinateSystemType, horizontalAlignment, verticalAlignment, viewBuilder ?? ParallelXyViewBuilder._viewBuilder)
        {
        }
    }
}
