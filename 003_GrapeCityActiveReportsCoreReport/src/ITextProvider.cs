namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    // Gives a chart element's text when it is read (ChartElementBase.Text).
    internal delegate string ITextProvider();
}
