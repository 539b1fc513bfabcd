namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    public enum SjsLegendPosition
    {
        Left,
        Right,
        Top,
        Bottom,
        TopRight
    }
}
