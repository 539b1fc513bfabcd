// Declared in the global namespace: its callers name it as global::LinearGradientOption, beside a class of the same name in the part.
internal interface LinearGradientOption : GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.IColorOption
{
}
