namespace GrapeCity.ActiveReports.PageReportModel
{
    /// <summary>
    /// The palette of a classic chart; Custom takes the chart's own colors.
    /// </summary>
    public enum ChartPalette
    {
        Default,
        EarthTones,
        Excel,
        GrayScale,
        Light,
        Pastel,
        SemiTransparent,
        Custom
    }
}
