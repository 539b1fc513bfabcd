namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// The style of a selected (or unselected) data point: a marker style that may show adorners.
    /// </summary>
    internal interface ISelectionStyleOption : IMarkerStyle
    {
        bool adorners { get; set; }
    }
}
