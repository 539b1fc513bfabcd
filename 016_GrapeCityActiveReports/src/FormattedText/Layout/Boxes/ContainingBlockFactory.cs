/*
 * Turns a rich text box's HTML into a block that keeps only its text. Create returns a TextBlock,
 * which splits the text into paragraphs once and wraps them into fixed-width lines on Measure. It
 * places page cuts between lines and draws the lines on the canvas. When no lines are held, as
 * after Reset, Draw first measures against the size from getSize.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using GrapeCity.ActiveReports.Drawing;
using GrapeCity.ActiveReports.Extensibility.Rendering;
using DrawingFont = GrapeCity.ActiveReports.Document.Drawing.Font;

namespace GrapeCity.ActiveReports.FormattedText.Layout.Boxes
{
    /// <summary>
    /// Stand-in for the HTML layout engine of rich text boxes (a renderer, not rebuilt here): the HTML is laid
    /// out as its text, paragraphs and line breaks kept, in lines of 10 pt Arial; sizes are in twips.
    /// </summary>
    internal static class ContainingBlockFactory
    {
        public static IContainingBlock Create(string html, ResourceLocator resourceLocator, ITextMetricsProvider metricsProvider,
            IImageLocatorService imageLocator, Func<SizeF> getSize)
        {
            return new TextBlock(html, getSize);
        }

        private sealed class TextBlock : IContainingBlock, ICuttingBlock
        {
            /// <summary>
            /// 10 pt times 1.2 times 20 twips per point gives 240 twips a line; CharWidth likewise
            /// gives 100 twips a character.
            /// </summary>
            private const float LineHeight = 10f * 1.2f * 20f;
            private const float CharWidth = 10f * 0.5f * 20f;
            private readonly string[] _paragraphs;
            private readonly Func<SizeF> _getSize;
            private string[] _lines;

            public TextBlock(string html, Func<SizeF> getSize)
            {
                // Closing block tags and br become breaks before the other tags are removed, so
                // '<p>a</p><p>b</p>' yields two paragraphs.
                var text = Regex.Replace(html, @"<\s*(br|/p|/div|/li|/h\d)\s*/?>", "\n", RegexOptions.IgnoreCase);
                // Entities are decoded only after the tags are gone, so '&lt;b&gt;' stays as text;
                // breaks at either end are trimmed off.
                text = WebUtility.HtmlDecode(Regex.Replace(text, "<[^>]*>", string.Empty)).Trim('\n');
                _paragraphs = text.Split('\n');
                _getSize = getSize;
            }

            public PointF Location { get; set; }

            public SizeF Size { get; private set; }

            public bool HasSortedChildren => _lines != null;

            public void Reset() => _lines = null;

            public SizeF Measure(SizeF available)
            {
                // A width of 1440 twips allows 14 characters a line (1440 / 100 = 14.4, cut to
                // 14); three lines then measure 720 twips high.
                int perLine = Math.Max(1, (int)(available.Width / CharWidth));
                _lines = _paragraphs.SelectMany(p => Wrap(p, perLine)).ToArray();
                Size = new SizeF(available.Width, _lines.Length * LineHeight);
                return Size;
            }

            /// <summary>
            /// A cut asked at 500 twips falls back to 480, after two whole lines, so no line is
            /// split between pages.
            /// </summary>
            public float CalcCut(float position) => (float)Math.Floor(position / LineHeight) * LineHeight;

            /// <summary>Draws the lines at the location (twips on the page) on the context's canvas.</summary>
            public void Draw(GraphicsRenderContext context)
            {
                if (_lines == null)
                    Measure(new SizeF(_getSize().Width, _getSize().Height));
                var canvas = context.Canvas.Canvas;
                canvas.Font = new DrawingFont("Arial", 10);
                canvas.ForeColor = Color.Black;
                // Twips divided by 1440 give the inches the canvas takes.
                canvas.DrawText(_lines, Location.X / 1440f, Location.Y / 1440f, Size.Width / 1440f, Size.Height / 1440f);
            }

            private static string[] Wrap(string paragraph, int perLine)
            {
                if (paragraph.Length <= perLine)
                    return new[] { paragraph };
                var lines = new System.Collections.Generic.List<string>();
                var line = string.Empty;
                foreach (var word in paragraph.Split(' '))
                {
                    // Words split only at spaces; a word longer than perLine is kept whole on a
                    // line of its own.
                    if (line.Length > 0 && line.Length + 1 + word.Length > perLine)
                    {
                        lines.Add(line);
                        line = string.Empty;
                    }
                    line = line.Length == 0 ? word : line + " " + word;
                }
                lines.Add(line);
                return lines.ToArray();
            }
        }
    }
}
