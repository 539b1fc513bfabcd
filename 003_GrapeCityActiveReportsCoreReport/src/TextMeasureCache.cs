/*
 * Caches multi-line text measurements by text string for one font at a time. The font size,
 * family, weight and style are compared with the surface on each call. Any change clears the cache
 * and records the new font, and then the text is measured again.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    using System.Runtime.CompilerServices;

    using GrapeCity.DataVisualization.Chart;

    using GrapeCity.DataVisualization.Options;

    using System.Collections.Generic;

    internal class TextMeasureCache : ChartTextBase
    {
        private string cachedFontSize;

        private string cachedFontFamily;

        private string cachedFontWeight;

        private FontStyle? cachedFontStyle;

        /// <summary>
        /// Holds one entry per text string, so measuring the same text at a new width overwrites
        /// the older entry.
        /// </summary>
        private Dictionary<string, TextLayoutOptions> cache;

        public TextMeasureCache()
        {
            cache = new Dictionary<string, TextLayoutOptions>();
        }

        public ITextMetricsResult measureMultiLineString(IRenderSurface surface, string text, double maxWidth, TextOverflow overflow, List<string> textParts = null)
        {
            // A cache hit is possible only when all four font properties match those recorded with
            // the last reset. Before any reset they hold their default values.
            if (surface.fontSize == cachedFontSize && surface.fontFamily == cachedFontFamily && surface.fontWeight == cachedFontWeight && surface.fontStyle == cachedFontStyle)
            {
                if (PolygonHelper.DictionaryContains<string>(cache, text))
                {
                    TextLayoutOptions cached = DictionaryExtensions.GetOrDefault<string, TextLayoutOptions>(cache, text);
                    // A matching width reuses the entry only if the overflow also matches.
                    // Otherwise the text is measured again.
                    if (cached.MaxWidth == maxWidth)
                    {
                        if (cached.Overflow == overflow)
                        {
                            return cached.Style;
                        }
                    }
                    else
                    {
                        // With a different width, the entry is still reused if the new width
                        // equals the measured width, or if the default overflow is requested. For
                        // example, text cached at width 200 that measured 120 wide is reused for a
                        // request at width 120.
                        if (maxWidth == cached.Style.Size.width)
                        {
                            return cached.Style;
                        }

                        if (overflow == default(TextOverflow))
                        {
                            return cached.Style;
                        }
                    }
                }

                ITextMetricsResult measured = surface.measureMultiLineString(text, maxWidth, overflow, textParts);
                DictionaryExtensions.SetEntry<string, TextLayoutOptions>(cache, text, new TextLayoutOptions(maxWidth, overflow, measured));
                return measured;
            }

            cachedFontSize = surface.fontSize;
            cachedFontFamily = surface.fontFamily;
            cachedFontWeight = surface.fontWeight;
            cachedFontStyle = surface.fontStyle;
            // The font changed, so every cached entry may be stale and the dictionary is replaced.
            cache = new Dictionary<string, TextLayoutOptions>();
            ITextMetricsResult result = surface.measureMultiLineString(text, maxWidth, overflow, textParts);
            DictionaryExtensions.SetEntry<string, TextLayoutOptions>(cache, text, new TextLayoutOptions(maxWidth, overflow, result));
            return result;
        }
    }
}
