// Declared in the global namespace: its callers name it as global::PlotView, beside a class of the same name in the part.
internal interface PlotView : GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.IBarPointView
{
}
