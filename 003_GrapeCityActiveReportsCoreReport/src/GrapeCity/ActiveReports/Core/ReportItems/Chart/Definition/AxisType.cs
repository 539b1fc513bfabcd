namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition
{
    /// <summary>
    /// The kind of an axis: the first (X, the categories) or the second (Y, the values). The converters name them by
    /// their role: a category or value axis, a reference line's primary or secondary axis.
    /// </summary>
    public enum AxisType
    {
        X, Y,
        Categorical = X, Quantitative = Y,
        Primary = X, Secondary = Y
    }
}
