// Declared in the global namespace: its callers name it as global::SeriesStyle, beside a class of the same name in the part.
internal interface SeriesStyle : GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.IMarkerStyle
{
    string valueField { get; }
    GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.AggregateValue key { get; }
    bool? symbols { get; }
}
