namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class ValueFormatter
    {
    }
}
