namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface DataLabelOptions2 : ILabelBase
    {
    }
}
