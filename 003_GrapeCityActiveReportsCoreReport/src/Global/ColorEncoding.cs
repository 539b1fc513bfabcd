// Declared in the global namespace: its callers name it as global::ColorEncoding, beside a class of the same name in the part.
internal interface ColorEncoding : GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.IFieldLabel
{
    GrapeCity.DataVisualization.Options.Aggregate? aggregate { get; set; }
}
