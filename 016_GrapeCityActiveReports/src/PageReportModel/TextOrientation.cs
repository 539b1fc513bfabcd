namespace GrapeCity.ActiveReports.PageReportModel
{
    /// <summary>
    /// The orientation of the labels of a classic chart axis.
    /// </summary>
    public enum TextOrientation
    {
        Auto,
        Horizontal,
        Rotated90,
        Rotated270
    }
}
