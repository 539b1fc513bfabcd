// Declared in the global namespace: its callers name it as global::QuadraticFitOption, beside a class of the same name in the part.
internal interface QuadraticFitOption : GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.TrendlineOption
{
    GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.IForecastOption forecast { get; }
}
