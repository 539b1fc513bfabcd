/*
 * Copies text style settings from a TextStyle onto an internal text style option through its _set
 * methods. Every property the source leaves null is skipped, and nothing happens if either
 * argument is null.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class TextStyleMerger
    {
        public static void _mergeToInternalTextStyleOption(IInternalTextStyleOption a, TextStyle b)
        {
            if ((a == null
                || b == null))
                return;
            if (b.opacity != null)
                a._setOpacity(b.opacity);
            if (b.color != null)
                a._setColor(b.color);
            if (b.fontFamily != null)
                a._setFontFamily(b.fontFamily);
            if (b.fontSize != null)
                a._setFontSize(b.fontSize);
            if (b.fontWeight != null)
                a._setFontWeight(b.fontWeight);
            if (b.fontStyle != null)
                a._setFontStyle(b.fontStyle);
            if (b.textDecoration != null)
            {
                // A decoration is copied only if at least one of lineThrough, overline or
                // underline is set, so a decoration object with all three null leaves the target
                // unchanged. When copied, the target gets the TextDecorationOptionCloner result.
                if (b.textDecoration.lineThrough != null
                    || b.textDecoration.overline != null
                    || b.textDecoration.underline != null)
                    a._setTextDecoration(TextDecorationOptionCloner._textDecorationOptionCloneMarker._cloneOf(b.textDecoration));
            }
            if (b.overflow != null)
                a._setOverflow(b.overflow);
            if (b.writingMode != null)
                a._setWritingMode(b.writingMode);
            if (b.alignment != null)
                a._setAlignment(b.alignment);
        }
    }
}
