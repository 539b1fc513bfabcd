/*
 * Clones text decoration options into a new TextDecorationOptions. It passes along the source's
 * strict-mode flag when present and its stored option JSON, then copies the overline, line-through
 * and underline settings. TextStyleOptionCloner uses the shared instance for nested decorations.
 */
using System.Text.Json;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class TextDecorationOptionCloner : ICloneFactory<global::TextDecorationOptions>
    {
        public global::TextDecorationOptions _cloneOf(global::TextDecorationOptions source)
        {
            bool? strictMode = source is IStrictModeOption ? ((IStrictModeOption)source)._strictMode : default(bool?);
            TextDecorationOptions clone = new TextDecorationOptions(default(JsonElement?), strictMode);
            clone._setOption(source.option());
            clone.overline = source.overline;
            clone.lineThrough = source.lineThrough;
            clone.underline = source.underline;
            return clone;
        }

        public static readonly TextDecorationOptionCloner _textDecorationOptionCloneMarker = new TextDecorationOptionCloner();
    }
}
