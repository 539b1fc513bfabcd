namespace GrapeCity.ActiveReports.PageReportModel
{
    /// <summary>
    /// How the items of a classic chart legend are laid out.
    /// </summary>
    public enum LegendLayout
    {
        Column,
        Row,
        Table
    }
}
