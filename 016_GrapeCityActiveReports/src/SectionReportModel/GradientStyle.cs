namespace GrapeCity.ActiveReports.SectionReportModel
{
    /// <summary>
    /// The direction of a shape's gradient fill.
    /// </summary>
    public enum GradientStyle
    {
        Horizontal,
        Vertical,
        DiagonalUp,
        DiagonalDown,
        FromCorner,
        FromCenter
    }
}
