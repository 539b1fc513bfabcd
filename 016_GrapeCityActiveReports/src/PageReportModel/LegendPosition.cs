namespace GrapeCity.ActiveReports.PageReportModel
{
    /// <summary>
    /// Where a classic chart legend stands: the side first, then the place along it.
    /// </summary>
    public enum LegendPosition
    {
        RightTop,
        RightCenter,
        RightBottom,
        TopLeft,
        TopCenter,
        TopRight,
        LeftTop,
        LeftCenter,
        LeftBottom,
        BottomLeft,
        BottomCenter,
        BottomRight
    }
}
