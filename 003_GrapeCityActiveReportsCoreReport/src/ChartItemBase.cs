namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    // A chart item that a label or annotation holds as its content: a shape geometry.
    internal interface ChartItemBase : IShapeGeometry
    {
    }
}
