namespace GrapeCity.ActiveReports.PageReportModel
{
    /// <summary>
    /// Weight of a style's font: the CSS weights (100 to 900) and the relative Lighter and Bolder.
    /// </summary>
    public enum FontWeight
    {
        Lighter = 1,
        Bolder = 2,
        Thin = 100,
        ExtraLight = 200,
        Light = 300,
        Normal = 400,
        Medium = 500,
        SemiBold = 600,
        Bold = 700,
        ExtraBold = 800,
        Heavy = 900,
        Black = 900
    }
}
