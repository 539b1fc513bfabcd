// Declared in the global namespace: its callers name it as global::IPatternItem (an item of a pattern fill option), beside the
// view interface of the same name in the part.
using GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends;

internal interface IPatternItem : IChartOption
{
    BackgroundStyle style { get; }
    string content { get; }
}
