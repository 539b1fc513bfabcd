/*
 * Declares, without implementing, the engine behind a rich text box; since it is IDisposable,
 * whoever holds an engine, including one made by Clone, is expected to dispose it. Most getters
 * and setters address text as a start position plus a length, so one range can be read and
 * restyled with the same pair of numbers. Field handling comes in separate steps: PrepareFields,
 * GetFieldsCount, UpdateRtfFields with a FieldCollection, and ReplaceField for a single name.
 */
using System;
using System.Drawing;
using System.IO;
using GrapeCity.ActiveReports.Data;
using GrapeCity.ActiveReports.Document.Section;

namespace GrapeCity.ActiveReports.Internal
{
    /// <summary>
    /// The rich text engine of a rich text box: its content as RTF, HTML or text, editing at character
    /// positions, "[!field]" markers filled from the report's fields, measuring and drawing.
    /// </summary>
    public interface IRichText : IDisposable
    {
        string Text { get; set; }
        string RTF { get; set; }
        string Html { get; set; }
        bool EnableFields { get; set; }
        bool Multiline { get; set; }
        float RTBWidth { get; set; }
        ResourceLocator ResourceLocator { get; set; }
        void Clear();
        /// <summary>
        /// Returns the interface type, so a copy can stand in wherever the original engine is used.
        /// </summary>
        IRichText Clone();
        void LoadFile(Stream stream);
        int GetTextLength();
        string GetText(int position, int length);
        int GetParagraphStartPosition(int position);
        string GetFontName(int position, int length);
        void SetFontName(int position, int length, string fontName);
        int GetCharOffset(int position, int length);
        object GetTextColor(int position, int length);
        object GetTextBackColor(int position, int length);
        bool GetProtected(int position, int length);
        /// <summary>
        /// Reads the indent at a single position, while SetIndent takes a position and a length;
        /// type picks Left, Right or Hanging from IndentType.
        /// </summary>
        float GetIndent(IndentType type, int position);
        void SetPosition(int position);
        void ExternalInsertChar(int position, char c);
        /// <summary>
        /// Takes no position, unlike ExternalInsertChar and ExternalDeleteChars.
        /// </summary>
        void ExternalInsertString(string text);
        void ExternalDeleteChars(int position, int count);
        void PrepareFields();
        int GetFieldsCount();
        void UpdateRtfFields(FieldCollection fields);
        float GetFormattedHeight(float width);
        float CalcCut(float width, float position);
        int Find(char[] characterSet);
        int Find(string text, int start);
        int Find(string text, int start, SectionReportModel.RichTextBox.FindOptions options);
        Document.Drawing.Font GetFont(int position, int length);
        void SetFont(int position, int length, Document.Drawing.Font font);
        void ReplaceField(string fieldName, string replaceText);
        void SetCharOffset(int position, int length, float offset);
        void SetIndent(IndentType type, int position, int length, float indent);
        /// <summary>
        /// The alignment is a plain int, not an enum.
        /// </summary>
        void SetJustify(int position, int length, int align);
        void SetProtected(int position, int length, bool value);
        void SetTextColor(int position, int length, Color color);
        void SetTextBackColor(int position, int length, Color color);
        void RenderToPage(DrawCanvas page, PointF position, float width, float startPos, float endPos);
    }
}
