/*
 * Fixes the marker text once, when the box is made, from the list style type, the item's index and
 * the item count. Measure then resolves the font from the computed style and sizes the box from
 * that text. Draw writes the text at the box's location, and measures first if no font has been
 * resolved yet.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Xml;
using GrapeCity.ActiveReports.Drawing;
using GrapeCity.ActiveReports.FormattedText.SharpVectors.Dom.Css;

namespace GrapeCity.ActiveReports.FormattedText.Layout.Boxes
{
    /// <summary>
    /// The marker of a list item: a bullet, or the item's number in the list's style ("1.", "01.",
    /// "a.", "iv.", ...), as text in the item's font. Its width is estimated at half the font size a
    /// character, as the rich text stand-in measures text.
    /// </summary>
    internal sealed class ListMarkerBox : Box
    {
        private FontInfo _font;

        /// <summary>
        /// The marker goes into the item when the item is a container, and otherwise into the
        /// item's container.
        /// </summary>
        public ListMarkerBox(Box item, ListStyleType listStyleType, int index, int count, XmlNode element, LayoutContext context)
            : base(element == null ? null : StyleResolver.DetermineStyledElement(element), item as BoxContainer ?? item.Container, BoxType.Inline, context)
        {
            ListStyleType = listStyleType;
            Text = MarkerText(listStyleType, index, count);
            IsLeftToRight = item.IsLeftToRight;
        }

        public ListStyleType ListStyleType { get; }

        public string Text { get; }

        public static ListStyleType DetermineListStyleType(string value)
        {
            // Null, empty and unknown keywords all give Disc, and the latin and alpha spellings
            // share one value.
            switch ((value ?? string.Empty).Trim().ToLowerInvariant())
            {
                case "none": return ListStyleType.None;
                case "circle": return ListStyleType.Circle;
                case "square": return ListStyleType.Square;
                case "decimal": return ListStyleType.Decimal;
                case "decimal-leading-zero": return ListStyleType.DecimalLeadingZero;
                case "upper-latin":
                case "upper-alpha": return ListStyleType.UpperLatin;
                case "lower-latin":
                case "lower-alpha": return ListStyleType.LowerLatin;
                case "lower-greek": return ListStyleType.LowerGreek;
                case "armenian": return ListStyleType.Armenian;
                case "georgian": return ListStyleType.Georgian;
                case "upper-roman": return ListStyleType.UpperRoman;
                case "lower-roman": return ListStyleType.LowerRoman;
                default: return ListStyleType.Disc;
            }
        }

        /// <summary>The size of the marker's image: markers here are text, so none.</summary>
        public SizeF GetImageSize() => SizeF.Empty;

        protected override SizeF Measure(SizeF maxSize)
        {
            _font = CurrentContext.Resources.GetFontForStyle(ComputedStyle(), StyledNode, CurrentSelectors, CurrentContext.MetricsProvider as IFontNameResolver, CurrentContext.DefaultFont);
            Baseline = CurrentContext.MetricsProvider.GetFontMetrics(_font).BaseLine;
            // Points times 20 give twips. For "12." at 10 pt the box is (3 + 1) × 10 × 20 × 0.5 =
            // 400 twips wide and 10 × 20 × 1.2 = 240 twips high.
            return new SizeF((Text.Length + 1) * _font.Size * 20f * 0.5f, _font.Size * 20f * 1.2f);
        }

        public override void Draw(GraphicsRenderContext context, RenderContent content)
        {
            if (_font == null)
                MeasureBox(SizeF.Empty);
            var canvas = context.Canvas.Canvas;
            canvas.Font = new Document.Drawing.Font(_font.Family, _font.Size);
            var transform = context.Canvas.Transform;
            // Twips become inches at 1440 to the inch. M31 and M32 are the transform's
            // translation, added so the marker lands relative to the canvas origin.
            canvas.DrawText(new[] { Text }, (transform.M31 + Location.X) / 1440f, (transform.M32 + Location.Y) / 1440f, Size.Width / 1440f, Size.Height / 1440f);
        }

        private static string MarkerText(ListStyleType type, int index, int count)
        {
            switch (type)
            {
                case ListStyleType.Disc: return "\u2022";
                case ListStyleType.Circle: return "\u25E6";
                case ListStyleType.Square: return "\u25AA";
                case ListStyleType.None: return string.Empty;
                // Pads to the number of digits in the count, with at least two: item 7 of 120
                // gives "007.", and item 7 of 9 gives "07.".
                case ListStyleType.DecimalLeadingZero: return index.ToString().PadLeft(Math.Max(2, count.ToString().Length), '0') + ".";
                case ListStyleType.UpperLatin: return Latin(index).ToUpperInvariant() + ".";
                case ListStyleType.LowerLatin: return Latin(index) + ".";
                // Counts up from alpha by code point and wraps every 24 items, so item 25 gets the
                // same letter as item 1.
                case ListStyleType.LowerGreek: return ((char)('\u03B1' + (index - 1) % 24)).ToString() + ".";
                case ListStyleType.UpperRoman: return Roman(index) + ".";
                case ListStyleType.LowerRoman: return Roman(index).ToLowerInvariant() + ".";
                default: return index + ".";
            }
        }

        private static string Latin(int index)
        {
            var text = string.Empty;
            // Works in bijective base 26, with one subtracted at each step. 26 gives "z". 27 gives
            // 'a' from 26 % 26, then n = 26 / 26 = 1 gives another 'a', so "aa". An index of 0 or
            // below gives empty text.
            for (var n = index; n > 0; n = (n - 1) / 26)
                text = (char)('a' + (n - 1) % 26) + text;
            return text;
        }

        private static string Roman(int index)
        {
            var values = new[] { 1000, 900, 500, 400, 100, 90, 50, 40, 10, 9, 5, 4, 1 };
            var numerals = new[] { "M", "CM", "D", "CD", "C", "XC", "L", "XL", "X", "IX", "V", "IV", "I" };
            var text = string.Empty;
            // Works greedily from the largest value, with the subtractive pairs included: 1994
            // takes M, CM, XC and IV for "MCMXCIV". An index of 0 or below gives empty text.
            for (var i = 0; i < values.Length; i++)
                for (; index >= values[i]; index -= values[i])
                    text += numerals[i];
            return text;
        }
    }
}
