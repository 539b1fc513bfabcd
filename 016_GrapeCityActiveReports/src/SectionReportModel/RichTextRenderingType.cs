namespace GrapeCity.ActiveReports.SectionReportModel
{
    /// <summary>
    /// How a rich text box is drawn: as rich text, or as a metafile or PNG image of it.
    /// </summary>
    public enum RichTextRenderingType
    {
        RTF,
        Metafile,
        PNG,
        TransparentPNG
    }
}
