namespace GrapeCity.ActiveReports.PageReportModel
{
    /// <summary>
    /// How a filter compares its expression with its values.
    /// </summary>
    public enum FilterOperator
    {
        Equal,
        NotEqual
    }
}
