/*
 * Converts RTF and HTML content to plain text held in one buffer and back, and measures, cuts and
 * draws that text on a fixed grid of 10 pt lines. Each service method builds a throwaway
 * PlainRichText from its input and calls one member on it: MeasureRtf asks for the height, CutRtf
 * for the break position, and the render methods for a PNG image. Lines(width) is the shared
 * layout. GetFormattedHeight, RenderBitmap and RenderToPage all count or draw its output at
 * LineHeight per line, so a cut from CalcCut lands on a line boundary where RenderToPage then
 * starts. Field filling keeps an unfilled copy of the text, so each record starts again from its
 * markers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using GrapeCity.ActiveReports.Data;
using GrapeCity.ActiveReports.Document.Section;
using DrawingFont = GrapeCity.ActiveReports.Document.Drawing.Font;
using DrawingImage = GrapeCity.ActiveReports.Document.Drawing.Image;

namespace GrapeCity.ActiveReports.Internal
{
    /// <summary>
    /// Stand-in for the Windows rich text engine (a renderer of RTF, which this library does not rebuild). It
    /// keeps the text of the content: RTF and HTML are read as plain text (their markup dropped, paragraphs
    /// kept as lines), written back as plain RTF, measured and drawn as lines of 10 pt Arial, and "[!field]"
    /// markers are filled from the report's fields. Formatting of runs (fonts, colors, indents) is not kept.
    /// </summary>
    internal sealed class RichTextService : IRichTextService
    {
        public IRichText CreateRichText() => new PlainRichText();

        /// <summary>
        /// The width is not used. The HTML becomes plain text and is written back through the RTF
        /// getter, so "&lt;b&gt;a&lt;/b&gt;&lt;br&gt;b" gives a body of "a\par b".
        /// </summary>
        public string HtmlToRtf(string html, float width) => new PlainRichText { Html = html }.RTF;

        /// <summary>
        /// The height in inches is the number of wrapped lines times LineHeight, or 0 for empty
        /// content.
        /// </summary>
        public float MeasureRtf(string rtf, float width) => new PlainRichText { RTF = rtf }.GetFormattedHeight(width);

        /// <summary>
        /// Returns the line boundary at or above position; the width is passed along, but CalcCut
        /// does not use it.
        /// </summary>
        public float CutRtf(string rtf, float width, float position) => new PlainRichText { RTF = rtf }.CalcCut(width, position);

        public DrawingImage RenderBitmap(string rtf, float width, bool transparent, float startPos, float endPos, float dpi)
        {
            var text = new PlainRichText { RTF = rtf };
            // Sizes are inches times dots per inch, rounded up and at least 1 pixel: a width of 2
            // at 96 dpi gives 192 pixels, and a slice from 0.5 to 1.5 gives 96.
            int pixelsWide = Math.Max(1, (int)Math.Ceiling(width * dpi));
            int pixelsHigh = Math.Max(1, (int)Math.Ceiling((endPos - startPos) * dpi));
            using (var bitmap = new Bitmap(pixelsWide, pixelsHigh))
            {
                // Setting the bitmap resolution to dpi makes the inch page unit below map to
                // exactly dpi pixels per inch.
                bitmap.SetResolution(dpi, dpi);
                using (var graphics = Graphics.FromImage(bitmap))
                using (var font = new Font("Arial", 10))
                {
                    graphics.Clear(transparent ? Color.Transparent : Color.White);
                    // From here on, coordinates are inches, matching the units of width, startPos
                    // and LineHeight.
                    graphics.PageUnit = GraphicsUnit.Inch;
                    // Every line is drawn, starting startPos above the top edge, so lines above
                    // the slice fall outside the bitmap and are clipped. With startPos 0.5, the
                    // fourth line (at 0.5) lands on y 0.
                    float y = -startPos;
                    foreach (var line in text.Lines(width))
                    {
                        graphics.DrawString(line, font, Brushes.Black, 0, y);
                        y += PlainRichText.LineHeight;
                    }
                }
                // The bitmap is encoded as PNG in memory and read back as the library's image
                // type; the bitmap itself is disposed when the using block ends.
                var stream = new MemoryStream();
                bitmap.Save(stream, ImageFormat.Png);
                stream.Position = 0;
                return DrawingImage.FromStream(stream);
            }
        }

        /// <summary>
        /// Produces the same PNG as RenderBitmap, with a transparent background, rather than a
        /// vector metafile.
        /// </summary>
        public DrawingImage RenderMetafile(string rtf, float width, float startPos, float endPos, float dpi)
            => RenderBitmap(rtf, width, true, startPos, endPos, dpi);

        /// <summary>The plain-text engine.</summary>
        private sealed class PlainRichText : IRichText
        {
            /// <summary>
            /// This is 10 pt with 1.2 leading, in inches: 12/72 ≈ 0.1667 in per line, so six lines
            /// fill an inch.
            /// </summary>
            internal const float LineHeight = 10f * 1.2f / 72f;
            /// <summary>
            /// The assumed width of a character is half the font size, 5/72 ≈ 0.0694 in, so a 2 in
            /// width holds 28 characters.
            /// </summary>
            private const float CharWidth = 10f * 0.5f / 72f;
            /// <summary>
            /// Matches "[!", then one or more characters other than "]", then "]". Group 1 is the
            /// field name, so "[!City]" gives City and "[!]" matches nothing.
            /// </summary>
            private static readonly Regex FieldPattern = new Regex(@"\[!([^\]]+)\]");

            /// <summary>
            /// Holds the whole content, with paragraphs separated by single '\n' characters.
            /// </summary>
            private StringBuilder _text = new StringBuilder();
            /// <summary>
            /// Holds the text with its unfilled markers, saved by PrepareFields; it is null until
            /// then and again after Clear.
            /// </summary>
            private string _template;
            /// <summary>
            /// This is the caret for ExternalInsertString, kept between 0 and the text length by
            /// SetPosition.
            /// </summary>
            private int _position;

            public string Text
            {
                get => _text.ToString();
                // Null becomes empty and CRLF line ends become '\n', so later splits, searches and
                // paragraph lookups work on '\n' alone; a lone '\r' is kept.
                set => _text = new StringBuilder((value ?? string.Empty).Replace("\r\n", "\n"));
            }

            public string RTF
            {
                // Empty text gives an empty string, not an empty RTF group. Otherwise the escaped
                // text is wrapped in a minimal header with no font or color table.
                get => _text.Length == 0 ? string.Empty : @"{\rtf1\ansi " + EscapeRtf(Text) + "}";
                set => Text = RtfToText(value ?? string.Empty);
            }

            public string Html
            {
                // Encodes HTML special characters and turns each '\n' into a line break tag; no
                // paragraph tags are written.
                get => WebUtility.HtmlEncode(Text).Replace("\n", "<br/>");
                set => Text = HtmlToText(value ?? string.Empty);
            }

            public bool EnableFields { get; set; }

            public bool Multiline { get; set; } = true;

            public float RTBWidth { get; set; }

            public ResourceLocator ResourceLocator { get; set; }

            public void Clear()
            {
                // Clear drops the template too, so the next UpdateRtfFields takes its markers from
                // whatever text is set afterwards.
                _text.Clear();
                _template = null;
            }

            /// <summary>
            /// The template is carried over, so the copy fills the same markers as the original on
            /// later records.
            /// </summary>
            public IRichText Clone() => new PlainRichText { Text = Text, _template = _template, EnableFields = EnableFields, Multiline = Multiline, RTBWidth = RTBWidth, ResourceLocator = ResourceLocator };

            public void LoadFile(Stream stream)
            {
                // Detects a byte order mark, falls back to Encoding.Default and leaves the
                // caller's stream open. The content goes through the RTF setter, so plain text
                // passes through unchanged.
                using (var reader = new StreamReader(stream, Encoding.Default, true, 4096, true))
                    RTF = reader.ReadToEnd();
            }

            public int GetTextLength() => _text.Length;

            public string GetText(int position, int length)
            {
                // Both arguments are clamped. On text of length 4, position 10 with length 3 gives
                // an empty string, and position 2 with length 10 gives the last two characters.
                position = Math.Max(0, Math.Min(position, _text.Length));
                return _text.ToString(position, Math.Max(0, Math.Min(length, _text.Length - position)));
            }

            public int GetParagraphStartPosition(int position)
            {
                var text = Text;
                position = Math.Max(0, Math.Min(position, text.Length));
                // Searches back from the character before position for the last '\n'. In "ab\ncd",
                // position 4 finds the '\n' at 2 and returns 3, position 3 also returns 3, and
                // position 0 returns 0.
                int start = position == 0 ? -1 : text.LastIndexOf('\n', position - 1);
                return start + 1;
            }

            public string GetFontName(int position, int length) => "Arial";

            public void SetFontName(int position, int length, string fontName)
            {
            }

            public int GetCharOffset(int position, int length) => 0;

            public object GetTextColor(int position, int length) => Color.Black;

            public object GetTextBackColor(int position, int length) => null;

            public bool GetProtected(int position, int length) => false;

            public float GetIndent(IndentType type, int position) => 0;

            /// <summary>
            /// Searches the whole text from its start.
            /// </summary>
            public int Find(char[] characterSet) => Text.IndexOfAny(characterSet);

            public int Find(string text, int start) => Find(text, start, SectionReportModel.RichTextBox.FindOptions.None);

            /// <summary>The position of the text from start (backwards with Reverse), matching case only with MatchCase.</summary>
            public int Find(string text, int start, SectionReportModel.RichTextBox.FindOptions options)
            {
                // Both modes compare ordinally; they differ only in letter case.
                var comparison = (options & SectionReportModel.RichTextBox.FindOptions.MatchCase) != 0 ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
                start = Math.Max(0, Math.Min(start, _text.Length));
                // Reverse searches backwards from the end of the text, but only as far back as
                // start. With 10 characters and start 4 the window is indices 4 to 9, so it
                // returns the last match at or after start; otherwise the first match at or after
                // start is returned.
                return (options & SectionReportModel.RichTextBox.FindOptions.Reverse) != 0 && options != SectionReportModel.RichTextBox.FindOptions.WholeWord
                    ? Text.LastIndexOf(text, Math.Max(0, _text.Length - 1), _text.Length - start, comparison)
                    : Text.IndexOf(text, start, comparison);
            }

            public DrawingFont GetFont(int position, int length) => new DrawingFont("Arial", 10);

            public void SetFont(int position, int length, DrawingFont font)
            {
            }

            /// <summary>Puts the text in place of the "[!field]" marker of the field.</summary>
            public void ReplaceField(string fieldName, string replaceText) => Text = Text.Replace("[!" + fieldName + "]", replaceText);

            public void SetCharOffset(int position, int length, float offset)
            {
            }

            public void SetIndent(IndentType type, int position, int length, float indent)
            {
            }

            public void SetJustify(int position, int length, int align)
            {
            }

            public void SetProtected(int position, int length, bool value)
            {
            }

            public void SetTextColor(int position, int length, Color color)
            {
            }

            public void SetTextBackColor(int position, int length, Color color)
            {
            }

            public void SetPosition(int position) => _position = Math.Max(0, Math.Min(position, _text.Length));

            /// <summary>
            /// Inserts at a clamped position and leaves the caret unmoved, unlike
            /// ExternalInsertString.
            /// </summary>
            public void ExternalInsertChar(int position, char c) => _text.Insert(Math.Max(0, Math.Min(position, _text.Length)), c);

            public void ExternalInsertString(string text)
            {
                // Inserts at the caret and moves the caret past the new text, so consecutive calls
                // keep their order: with the caret at 2 in "abcd", inserting "xy" and then "z"
                // gives "abxyzcd".
                _text.Insert(_position, text);
                _position += text.Length;
            }

            public void ExternalDeleteChars(int position, int count)
            {
                // Clamps the start into the text and the count to the characters left, so an
                // oversized count removes to the end and a negative count removes nothing.
                position = Math.Max(0, Math.Min(position, _text.Length));
                _text.Remove(position, Math.Max(0, Math.Min(count, _text.Length - position)));
            }

            /// <summary>Keeps the text with its "[!field]" markers as the template the fields fill.</summary>
            public void PrepareFields() => _template = Text;

            /// <summary>
            /// Counts markers in the template once it is prepared, otherwise in the current text.
            /// Each occurrence counts, so "[!a] [!a]" gives 2.
            /// </summary>
            public int GetFieldsCount() => FieldPattern.Matches(_template ?? Text).Count;

            public void UpdateRtfFields(FieldCollection fields)
            {
                // Does nothing unless fields are enabled and a collection is given; the text then
                // keeps its current content.
                if (!EnableFields || fields == null)
                    return;
                // The first call saves the unfilled text, so later records fill the same markers
                // again instead of finding them already replaced.
                if (_template == null)
                    PrepareFields();
                // Rebuilds the text from the template on each call. A marker whose lookup gives
                // null stays as written, and a field's value is formatted with the current
                // culture, with null becoming an empty string.
                Text = FieldPattern.Replace(_template, m =>
                {
                    var field = fields[m.Groups[1].Value];
                    return field == null ? m.Value : Convert.ToString(field.Value, CultureInfo.CurrentCulture);
                });
            }

            /// <summary>The lines of the text in the width (inches), broken at spaces.</summary>
            internal IEnumerable<string> Lines(float width)
            {
                // The count of characters per line comes from the fixed character width and is at
                // least 1, even for a zero or negative width; a width of 2 in gives 28.
                int perLine = Math.Max(1, (int)(width / CharWidth));
                foreach (var paragraph in Text.Split('\n'))
                {
                    // Paragraphs that fit, and every paragraph when Multiline is off, are one line
                    // each; an empty paragraph gives one empty line.
                    if (!Multiline || paragraph.Length <= perLine)
                    {
                        yield return paragraph;
                        continue;
                    }
                    var line = new StringBuilder();
                    foreach (var word in paragraph.Split(' '))
                    {
                        // Wrapping is greedy: a word starts a new line when it would push the line
                        // past perLine. With perLine 10, "aaaa bbbb cccc" gives "aaaa bbbb" (9
                        // characters) and "cccc". A word longer than perLine is not split and
                        // stands on a line of its own.
                        if (line.Length > 0 && line.Length + 1 + word.Length > perLine)
                        {
                            yield return line.ToString();
                            line.Clear();
                        }
                        // Consecutive spaces yield empty words, and each still adds a separator,
                        // so runs of spaces are kept inside a line.
                        if (line.Length > 0)
                            line.Append(' ');
                        line.Append(word);
                    }
                    yield return line.ToString();
                }
            }

            /// <summary>
            /// Empty text measures 0, even though Lines would give one empty line; otherwise three
            /// lines give 3 × 0.1667 = 0.5 in.
            /// </summary>
            public float GetFormattedHeight(float width) => _text.Length == 0 ? 0 : Lines(width).Count() * LineHeight;

            /// <summary>The position at or above the one given where a line ends.</summary>
            public float CalcCut(float width, float position) => (float)Math.Floor(position / LineHeight) * LineHeight;

            public void RenderToPage(DrawCanvas page, PointF position, float width, float startPos, float endPos)
            {
                var lines = Lines(width).ToArray();
                int first = (int)Math.Ceiling(startPos / LineHeight - 0.001);
                // Counts the whole lines that fit between startPos and endPos, limited to the
                // lines remaining and never below 0. From 0.3333 to 1.0 that is 4 lines, and a
                // first line past the end gives a negative count clamped to 0.
                int count = Math.Max(0, Math.Min(lines.Length - first, (int)((endPos - startPos) / LineHeight + 0.001)));
                if (count == 0)
                    return;
                page.Font = new DrawingFont("Arial", 10);
                page.ForeColor = Color.Black;
                // Only the chosen lines are drawn, starting at the top of position, in a box count
                // lines high.
                page.DrawText(lines.Skip(first).Take(count).ToArray(), position.X, position.Y, width, count * LineHeight);
            }

            public void Dispose()
            {
            }

            private static string EscapeRtf(string text)
            {
                var builder = new StringBuilder();
                foreach (char c in text)
                {
                    if (c == '\\' || c == '{' || c == '}')
                        builder.Append('\\').Append(c);
                    else if (c == '\n')
                        builder.Append(@"\par ");
                    else if (c == '\t')
                        builder.Append(@"\tab ");
                    else if (c > 127)
                        builder.Append(@"\u").Append((int)c).Append('?');
                    else
                        builder.Append(c);
                }
                return builder.ToString();
            }

            // Drops the header groups and control words of RTF, keeping text, paragraphs, tabs and escaped characters.
            private static string RtfToText(string rtf)
            {
                // Input that does not begin with an RTF group header is taken as plain text and
                // returned unchanged.
                if (!rtf.TrimStart().StartsWith(@"{\rtf", StringComparison.Ordinal))
                    return rtf;
                var text = new StringBuilder();
                // depth counts open braces. skipDepth is the depth of the outermost group being
                // skipped, or int.MaxValue when none is, and text at or inside it is dropped.
                int depth = 0, skipDepth = int.MaxValue;
                for (int i = 0; i < rtf.Length; i++)
                {
                    char c = rtf[i];
                    if (c == '{')
                    {
                        depth++;
                        // A group opening with \* or with fonttbl, colortbl, stylesheet, info or
                        // pict starts skipping. Math.Min keeps the outermost such group when they
                        // nest, so skipping ends only when that group closes.
                        if (i + 2 < rtf.Length && rtf[i + 1] == '\\' && (rtf[i + 2] == '*' || Regex.IsMatch(rtf.Substring(i + 2, Math.Min(12, rtf.Length - i - 2)), @"^(fonttbl|colortbl|stylesheet|info|pict)")))
                            skipDepth = Math.Min(skipDepth, depth);
                        continue;
                    }
                    if (c == '}')
                    {
                        if (depth == skipDepth)
                            skipDepth = int.MaxValue;
                        depth--;
                        continue;
                    }
                    if (c == '\\' && i + 1 < rtf.Length)
                    {
                        char next = rtf[i + 1];
                        // \\, \{ and \} are literal characters.
                        if (next == '\\' || next == '{' || next == '}')
                        {
                            if (depth < skipDepth)
                                text.Append(next);
                            i++;
                            continue;
                        }
                        // \'hh takes two hex digits as the character code, so \'41 gives 'A', and
                        // advances past all four characters.
                        if (next == '\'' && i + 3 < rtf.Length)
                        {
                            if (depth < skipDepth)
                                text.Append((char)int.Parse(rtf.Substring(i + 2, 2), NumberStyles.HexNumber));
                            i += 3;
                            continue;
                        }
                        var match = Regex.Match(rtf.Substring(i + 1), @"^([a-zA-Z]+)(-?\d+)? ?");
                        if (match.Success)
                        {
                            // The control word is letters, an optional signed number and one
                            // optional space that belongs to the word. i ends on its last
                            // character, so the loop's increment moves to the text after it.
                            i += match.Length;
                            if (depth >= skipDepth)
                                continue;
                            switch (match.Groups[1].Value)
                            {
                                // \par and \line both become a paragraph break; other control
                                // words are dropped.
                                case "par":
                                case "line":
                                    text.Append('\n');
                                    break;
                                case "tab":
                                    text.Append('\t');
                                    break;
                                case "u":
                                    text.Append((char)int.Parse(match.Groups[2].Value));
                                    if (i + 1 < rtf.Length && rtf[i + 1] == '?')
                                        i++;
                                    break;
                            }
                            continue;
                        }
                        // Any other control symbol, such as \~, is skipped along with its
                        // backslash.
                        i++;
                        continue;
                    }
                    // Raw line breaks in RTF source are formatting, not text, so they are dropped.
                    if (depth < skipDepth && c != '\r' && c != '\n')
                        text.Append(c);
                }
                // A closing \par would otherwise leave a final empty paragraph, so trailing '\n'
                // characters are trimmed.
                return text.ToString().TrimEnd('\n');
            }

            private static string HtmlToText(string html)
            {
                // Line breaks and the ends of paragraphs, divs, list items and headings become
                // '\n' before all other tags are removed. "<p>a</p><p>b</p>" becomes "a\nb\n", and
                // the trim leaves "a\nb".
                var text = Regex.Replace(html, @"<\s*(br|/p|/div|/li|/h\d)\s*/?>", "\n", RegexOptions.IgnoreCase);
                text = Regex.Replace(text, "<[^>]*>", string.Empty);
                // Entities are decoded only after tags are stripped, so an encoded "&lt;b&gt;"
                // survives as the text "<b>".
                return WebUtility.HtmlDecode(text).Trim('\n');
            }
        }
    }
}
