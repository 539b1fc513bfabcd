namespace GrapeCity.ActiveReports.PageReportModel
{
    /// <summary>
    /// Where the label of a classic chart data point stands.
    /// </summary>
    public enum DataLabelPosition
    {
        Auto,
        Top,
        TopLeft,
        TopRight,
        Left,
        Center,
        Right,
        BottomLeft,
        Bottom,
        BottomRight
    }
}
