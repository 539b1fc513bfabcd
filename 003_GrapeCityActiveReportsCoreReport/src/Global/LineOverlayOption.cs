// Declared in the global namespace: its callers name it as global::LineOverlayOption, beside a class of the same name in the part.
internal interface LineOverlayOption : GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.IAnnotation2
{
    string start { get; }
    string end { get; }
}
