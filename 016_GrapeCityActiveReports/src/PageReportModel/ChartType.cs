namespace GrapeCity.ActiveReports.PageReportModel
{
    /// <summary>
    /// The type of a classic chart or of one of its series.
    /// </summary>
    public enum ChartType
    {
        Column,
        Bar,
        Line,
        Area,
        Pie,
        Doughnut,
        Scatter,
        Bubble,
        Stock,
        Radar,
        Polar,
        Pyramid,
        FunnelColumn
    }
}
