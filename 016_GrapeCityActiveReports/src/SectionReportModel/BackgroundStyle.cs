namespace GrapeCity.ActiveReports.SectionReportModel
{
    /// <summary>
    /// How a shape's background is filled.
    /// </summary>
    public enum BackgroundStyle
    {
        None,
        Solid,
        Pattern,
        Gradient
    }
}
