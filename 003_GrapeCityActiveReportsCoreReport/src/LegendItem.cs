/*
 * Legend item contract: its text and the style to draw it.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface LegendItem
    {
        string text { get; }

        TextStyle textStyle { get; }
    }
}
