namespace GrapeCity.ActiveReports.PageReportModel
{
    /// <summary>
    /// The shape of a classic chart marker.
    /// </summary>
    public enum MarkerType
    {
        None,
        Square,
        Circle,
        Diamond,
        Triangle,
        Cross,
        Auto
    }
}
