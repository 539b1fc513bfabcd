namespace GrapeCity.ActiveReports.PageReportModel
{
    /// <summary>
    /// How a border or line is drawn; NotSet when the template gives no style.
    /// </summary>
    public enum BorderDrawingStyle
    {
        NotSet,
        None,
        Solid,
        Dotted,
        Dashed,
        DashDotDash,
        DashDotDotDash,
        Double
    }
}
