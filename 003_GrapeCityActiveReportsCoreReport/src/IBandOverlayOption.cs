namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface IBandOverlayOption
    {
        double? period { get; }
    }
}
