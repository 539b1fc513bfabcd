namespace GrapeCity.ActiveReports.SectionReportModel
{
    /// <summary>
    /// The line style of one side of a control's border.
    /// </summary>
    public enum BorderLineStyle
    {
        None,
        Solid,
        Dash,
        Dot,
        DashDot,
        DashDotDot,
        Double,
        ThickSolid,
        ThickDash,
        ThickDot,
        ThickDashDot,
        ThickDashDotDot,
        ThickDouble
    }
}
