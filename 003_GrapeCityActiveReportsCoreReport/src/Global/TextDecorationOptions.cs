// Declared in the global namespace: its callers name it as global::TextDecorationOptions, beside a class of the same name in the part.
internal interface TextDecorationOptions : GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.IChartOption
{
    System.Text.Json.JsonElement? option();
    bool? overline { get; set; }
    bool? lineThrough { get; set; }
    bool? underline { get; set; }
}
