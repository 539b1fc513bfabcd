using GrapeCity.ActiveReports.Document.Drawing;

namespace GrapeCity.ActiveReports.Internal
{
    /// <summary>
    /// Makes rich text engines, and converts, measures and renders RTF for the rich text boxes of section reports.
    /// </summary>
    internal interface IRichTextService
    {
        IRichText CreateRichText();
        string HtmlToRtf(string html, float width);
        float MeasureRtf(string rtf, float width);
        float CutRtf(string rtf, float width, float position);
        Image RenderBitmap(string rtf, float width, bool transparent, float startPos, float endPos, float dpi);
        Image RenderMetafile(string rtf, float width, float startPos, float endPos, float dpi);
    }
}
