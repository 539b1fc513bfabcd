// Declared in the global namespace: its callers name it as global::ParallelAxisOption, beside a class of the same name in the part.
internal interface ParallelAxisOption : GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.IAxis2
{
    GrapeCity.DataVisualization.Options.TitlePosition titlePosition { get; set; }

    double? titleGap { get; set; }
}
