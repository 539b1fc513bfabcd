// Declared in the global namespace: its callers name it as global::MovingAverageOption, beside a class of the same name in the part.
internal interface MovingAverageOption : GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.TrendlineOption
{
    double? period { get; }
}
