namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    // The rows option of the rotated axis label layout plugin (RowOption).
    internal interface IRowOption
    {
        int row { get; }
    }
}
