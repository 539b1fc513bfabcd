namespace GrapeCity.ActiveReports.PageReportModel
{
    /// <summary>
    /// The variant of a classic chart type: plain, stacked, stacked to 100 percent, smooth lines, or the kind of a stock chart.
    /// </summary>
    public enum ChartSubtype
    {
        Plain,
        Stacked,
        Stacked100,
        Smooth,
        HighLowClose,
        OpenHighLowClose,
        Candlestick
    }
}
