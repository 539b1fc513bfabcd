namespace GrapeCity.ActiveReports.PageReportModel
{
    /// <summary>
    /// How a filter compares its expression with its values (the operators a template can name).
    /// </summary>
    public enum FilterOperator
    {
        Equal,
        NotEqual,
        Like,
        GreaterThan,
        GreaterThanOrEqual,
        LessThan,
        LessThanOrEqual,
        TopN,
        BottomN,
        TopPercent,
        BottomPercent,
        In,
        Between
    }
}
