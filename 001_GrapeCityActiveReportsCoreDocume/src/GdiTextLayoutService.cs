/*
 * Measures and wraps text with GDI+ for report layout, and computes font line heights in inches.
 * Each layout method converts the report font to a GDI font and builds an RText. It copies the
 * layout options from the descriptor onto it, formats the text for the given width, and then
 * returns the lines and paragraph size. Distributed alignment also gets logical lines. Null or
 * empty text skips all measuring and yields an empty result. All measuring uses a per-thread
 * Graphics that is created lazily from a single shared 1x1 bitmap.
 */
using GrapeCity.ActiveReports.Core.Document.Drawing.Gdi.Document;
using GrapeCity.ActiveReports.Core.Document.Drawing.Gdi.DeviceMetrics;
using GrapeCity.ActiveReports.Core.Document.Drawing.Gdi.Text;
using GrapeCity.ActiveReports.Document.Drawing;
using GrapeCity.ActiveReports.Document.Section;
using System;
using System.Drawing;

namespace GrapeCity.ActiveReports.Core.Document.Drawing.Gdi
{
    /// <summary>
    /// GDI implementation of ITextLayoutService.
    /// </summary>
    public sealed class GdiTextLayoutService : ITextLayoutService, ITextLineHeightService
    {
        /// <summary>
        /// The constructor is private, so this single instance is the only way to use the service.
        /// </summary>
        public static readonly ITextLayoutService Instance = new GdiTextLayoutService();

        /// <summary>
        /// Used by GetLineHeight to turn a size in points into inches.
        /// </summary>
        internal const float INCHTOPOINT = 72f; //72pt = 1inch
        /// <summary>
        /// One shared zero-length array is returned for every empty-text result.
        /// </summary>
        private static readonly string[] EmptyLines = new string[0];

        private GdiTextLayoutService()
        {
        }

        /// <summary>
        /// ThreadStatic gives each thread its own Graphics, so concurrent layouts never share one.
        /// A field initializer here would only run on the first thread, so the value is created
        /// lazily in G instead.
        /// </summary>
        [ThreadStatic]
        private static Graphics _g;

        /// <summary>
        /// One bitmap backs every thread's Graphics, which is why creating a Graphics from it is
        /// done under a lock.
        /// </summary>
        private static Bitmap _b = new Bitmap(1, 1);

        private static Graphics G
        {
            get
            {
                // True on each thread's first access, so each thread creates its Graphics once and
                // then reuses it.
                if (_g == null)
                {
                    lock (_b)
                    {
                        _g = Graphics.FromImage(_b);
                    }
                }
                return _g;
            }
        }

        public TextLayoutResult Layout(string text, GrapeCity.ActiveReports.Document.Drawing.Font font, float width, TextLayoutParams descriptor)
        {
            if (string.IsNullOrEmpty(text))
            {
                return new TextLayoutResult(EmptyLines, SizeF.Empty, null);
            }

            var rtext = new RText(text, FontConverter.ToGdi(font), System.Drawing.Color.Black);
            // The thread's Graphics is wrapped for the length of this call.
            using (var g = new GraphicsCache(G))
            {
                rtext.Alignment = descriptor.HorizontalAlignment;
                rtext.VertAlignment = descriptor.VerticalAlignment;
                rtext.Kinsoku = descriptor.EnableKinsoku;
                rtext.Padding = descriptor.Padding.ToGdiPadding();
                rtext.MultiLine = descriptor.MultiLine;
                rtext.TextJustify = descriptor.TextJustify;
                rtext.VerticalText = descriptor.IsVertical;
                rtext.CharacterSpacing = descriptor.CharacterSpacing;
                rtext.LineSpacing = descriptor.LineSpacing;
                rtext.RightToLeft = descriptor.IsRtl;
                rtext.WrapMode = descriptor.WrapMode;
                rtext.TextAngle = descriptor.TextAngle;
                rtext.FormatText(g, width);
                // Logical lines are computed only for Distributed alignment and are null
                // otherwise.
                return new TextLayoutResult(rtext.GetLines(),
                    rtext.GetParagraphSize(g, width),
                    descriptor.HorizontalAlignment == TextAlignment.Distributed ? rtext.GetLogicalLines(0) : null);
            }
        }

        public TextLayoutResult LayoutShrinkToFit(string text, GrapeCity.ActiveReports.Document.Drawing.Font font, float width, float height, TextLayoutParams descriptor, out float fontSize)
        {
            // Set before the empty check, so empty text reports the unchanged font size.
            fontSize = font.Size;
            if (string.IsNullOrEmpty(text))
            {
                return new TextLayoutResult(EmptyLines, SizeF.Empty, null);
            }

            var gFont = FontConverter.ToGdi(font);
            var rtext = new RText(text, gFont, System.Drawing.Color.Black);
            using (var g = new GraphicsCache(G))
            {
                rtext.Alignment = descriptor.HorizontalAlignment;
                rtext.VertAlignment = descriptor.VerticalAlignment;
                rtext.Kinsoku = descriptor.EnableKinsoku;
                rtext.Padding = descriptor.Padding.ToGdiPadding();
                rtext.MultiLine = descriptor.MultiLine;
                rtext.TextJustify = descriptor.TextJustify;
                rtext.VerticalText = descriptor.IsVertical;
                rtext.CharacterSpacing = descriptor.CharacterSpacing;
                rtext.LineSpacing = descriptor.LineSpacing;
                rtext.RightToLeft = descriptor.IsRtl;
                rtext.WrapMode = descriptor.WrapMode;
                rtext.TextAngle = descriptor.TextAngle;
                // The font the shrinking settled on is returned, and its size is passed back
                // through fontSize.
                var shrinkedFont = rtext.FormatTextShrinkToFit(g, gFont, width, height);
                fontSize = shrinkedFont.Size;
                return new TextLayoutResult(rtext.GetLines(),
                    rtext.GetParagraphSize(g, width),
                    descriptor.HorizontalAlignment == TextAlignment.Distributed ? rtext.GetLogicalLines(0) : null);
            }
        }

        public TextLayoutResult TrimTextLines(string text, GrapeCity.ActiveReports.Document.Drawing.Font font, float width, float height, TextLayoutParams descriptor)
        {
            if (string.IsNullOrEmpty(text))
            {
                return new TextLayoutResult(EmptyLines, SizeF.Empty, null);
            }

            var rtext = new RText(text, FontConverter.ToGdi(font), System.Drawing.Color.Black);
            // At 90 or 270 degrees the text runs along the box height, so the two sides are
            // swapped. For example, a 2 by 1 box at 90 degrees is laid out with width 1 and height
            // 2.
            var rotationQuarter = descriptor.TextAngle == 90 || descriptor.TextAngle == 270;
            if (rotationQuarter)
            {
                var temp = width;
                width = height;
                height = temp;
            }

            // Rotated text uses the full swapped height. Otherwise a positive ClipHeight caps the
            // height: height 3 with ClipHeight 1.5 gives 1.5, and ClipHeight 0 gives 3.
            float clipHeight = rotationQuarter ? height :
                (descriptor.ClipHeight > 0) ? Math.Min(height, descriptor.ClipHeight) : height;
            // Unlike the other layout methods, the horizontal alignment is forced to Left unless
            // it is Distributed.
            using (var g = new GraphicsCache(G))
            {
                //Used to check if text distribute alignment defined.
                rtext.Alignment = descriptor.HorizontalAlignment == TextAlignment.Distributed ? descriptor.HorizontalAlignment : TextAlignment.Left;
                rtext.VertAlignment = descriptor.VerticalAlignment;
                rtext.Kinsoku = descriptor.EnableKinsoku;
                rtext.Padding = descriptor.Padding.ToGdiPadding();
                rtext.MultiLine = descriptor.MultiLine;
                rtext.TextJustify = descriptor.TextJustify;
                rtext.VerticalText = descriptor.IsVertical;
                rtext.CharacterSpacing = descriptor.CharacterSpacing;
                rtext.LineSpacing = descriptor.LineSpacing;
                rtext.RightToLeft = descriptor.IsRtl;
                rtext.WrapMode = descriptor.WrapMode;
                rtext.TextAngle = descriptor.TextAngle;
                // Lines are formatted and then trimmed to the window that starts at ClipStart and
                // spans clipHeight.
                rtext.FormatTextAndTrim(g, width, descriptor.ClipStart, clipHeight);
                // No logical lines are returned here, even for Distributed alignment.
                return new TextLayoutResult(rtext.GetLines(), rtext.GetParagraphSize(g, width), null);
            }
        }

        public float GetLineHeight(GrapeCity.ActiveReports.Document.Drawing.Font font)
        {
            var gFont = FontConverter.ToGdi(font);
            var fontFamily = gFont.FontFamily;
            var lineSpacing = fontFamily.GetLineSpacing(gFont.Style);
            var emSize = font.SizeInPoints;
            // The family's line spacing divided by its em height gives the line pitch as a
            // fraction of the em. Multiplying by the size in points and dividing by 72 converts it
            // to inches. For example, spacing 2400 over em 2000 at 12pt gives 1.2 × 12 = 14.4pt,
            // which is 0.2 inch.
            return ((float)lineSpacing / fontFamily.GetEmHeight(gFont.Style)) * emSize / INCHTOPOINT;
        }
    }
}
