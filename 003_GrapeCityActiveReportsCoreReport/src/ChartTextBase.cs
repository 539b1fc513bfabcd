namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    // Base of the chart's text measurers (TextMeasureCache); the measuring itself is the measurer's own, so the base
    // carries nothing its callers use.
    internal abstract class ChartTextBase
    {
    }
}
