namespace GrapeCity.ActiveReports.SectionReportModel
{
    /// <summary>
    /// The kind of content a rich text box loads.
    /// </summary>
    public enum RichTextType
    {
        Rtf,
        Text,
        Html
    }
}
