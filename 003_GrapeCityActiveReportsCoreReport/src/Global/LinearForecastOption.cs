// Declared in the global namespace: its callers name it as global::LinearForecastOption, beside a class of the same name in the part.
internal interface LinearForecastOption : GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.TrendlineOption
{
    GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.IForecastOption forecast { get; }
    double? intercept { get; }
}
