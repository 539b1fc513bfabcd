namespace GrapeCity.ActiveReports.PageReportModel
{
    /// <summary>
    /// Whether an item's value goes into a data export as an attribute or as an element.
    /// </summary>
    public enum DataElementStyle
    {
        Auto,
        Attribute,
        Element
    }
}
