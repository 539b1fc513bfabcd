// Declared in the global namespace: its callers name it as global::LinearGradientOption, beside a class of the same name in the part.
internal interface LinearGradientOption : GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.IColorOption
{
    double angle { get; }
    System.Collections.Generic.List<GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.IGradientStop> colorStops { get; }
}
