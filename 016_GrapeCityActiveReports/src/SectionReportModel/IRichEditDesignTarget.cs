using System.Drawing;
using System.IO;
using GrapeCity.ActiveReports.Document.Section;
using Font = GrapeCity.ActiveReports.Document.Drawing.Font;

namespace GrapeCity.ActiveReports.SectionReportModel
{
    /// <summary>
    /// The rich text editor of a designer that edits a rich text box in place; the designer hands it in.
    /// </summary>
    public interface IRichEditDesignTarget
    {
        string Text { get; set; }
        string RTF { get; set; }
        string Html { get; set; }
        Color BackColor { get; set; }
        Color ForeColor { get; set; }
        Font SelectionFont { get; set; }
        TextAlignment SelectionAlignment { get; set; }
        bool SelectionBullet { get; set; }
        float SelectionCharOffset { get; set; }
        Color SelectionBackColor { get; set; }
        bool SelectionProtected { get; set; }
        int SelectionStart { get; set; }
        int SelectionLength { get; set; }
        float SelectionIndent { get; set; }
        float SelectionRightIndent { get; set; }
        float SelectionHangingIndent { get; set; }
        string SelectedText { get; set; }
        void LoadFile(Stream stream, RichTextType type);
        void Clear();
    }
}
