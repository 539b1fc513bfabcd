namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal partial class ValueFormatter
    {
    }
}
