namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface LineOverlayOption2 : global::LineOverlayOption
    {
    }
}
