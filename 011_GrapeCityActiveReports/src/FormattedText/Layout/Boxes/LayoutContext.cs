using System;
using System.Xml;
using GrapeCity.ActiveReports.Drawing;
using GrapeCity.ActiveReports.FormattedText.SharpVectors.Dom.Css;

namespace GrapeCity.ActiveReports.FormattedText.Layout.Boxes
{
    /// <summary>
    /// What formatted text is laid out with: the fonts of its styles, the metrics of those fonts and
    /// the font used where a style names none.
    /// </summary>
    internal sealed class LayoutContext
    {
        public LayoutContext(ITextMetricsProvider metricsProvider, FontInfo defaultFont)
        {
            MetricsProvider = metricsProvider;
            DefaultFont = defaultFont;
        }

        public LayoutResources Resources { get; } = new LayoutResources();

        public ITextMetricsProvider MetricsProvider { get; }

        public FontInfo DefaultFont { get; }
    }

    /// <summary>
    /// The resources formatted text is laid out with.
    /// </summary>
    internal sealed class LayoutResources
    {
        /// <summary>
        /// The font of a style: its family (the default font's when none), its size in points (the
        /// default font's when none), italic and bold.
        /// </summary>
        public FontInfo GetFontForStyle(CssStyle style, XmlNode element, PseudoSelectors selectors, IFontNameResolver resolver, FontInfo defaultFont)
        {
            var family = style.GetPropertyValue("font-family")?.Split(',')[0].Trim().Trim('"', '\'');
            var size = style.GetPropertyCssValue("font-size") is CssPrimitiveValue value && value.PrimitiveType != CssPrimitiveType.Ident && value.PrimitiveType != CssPrimitiveType.Percentage
                ? (float)value.GetFloatValue(CssPrimitiveType.Pt)
                : defaultFont.Size;
            var italic = string.Equals(style.GetPropertyValue("font-style"), "italic", StringComparison.OrdinalIgnoreCase);
            var bold = string.Equals(style.GetPropertyValue("font-weight"), "bold", StringComparison.OrdinalIgnoreCase);
            return new FontInfo(string.IsNullOrEmpty(family) ? defaultFont.Family : family, size,
                italic ? FontStyle.Italic : FontStyle.Normal, bold ? FontWeight.Bold : FontWeight.Normal, FontDecoration.None);
        }
    }
}
