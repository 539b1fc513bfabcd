/*
 * Clones a TextStyle into a new TextStyleOptions, setting the strict-mode flag and stored option
 * JSON first and then each text property through its setter. The nested text decoration is cloned
 * through TextDecorationOptionCloner, so the copy gets its own decoration object instead of the
 * source's.
 */
using System.Text.Json;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class TextStyleOptionCloner : ICloneFactory<TextStyle>
    {
        public TextStyle _cloneOf(TextStyle source)
        {
            bool? strictMode = source is IStrictModeOption ? ((IStrictModeOption)source)._strictMode : default(bool?);
            JsonElement? json = default(JsonElement?);
            TextStyleOptions clone = new TextStyleOptions(json, strictMode);
            clone._setOption(source.option());
            // Color is set only when present, leaving the new object's own color untouched for a
            // null source color; the other properties are passed as they are, null included.
            if (source.color != null)
            {
                clone._setColor(source.color);
            }
            clone._setOpacity(source.opacity);
            clone._setFontSize(source.fontSize);
            clone._setFontFamily(source.fontFamily);
            clone._setFontWeight(source.fontWeight);
            clone._setFontStyle(source.fontStyle);
            clone._setTextDecoration(source.textDecoration != null ? TextDecorationOptionCloner._textDecorationOptionCloneMarker._cloneOf(source.textDecoration) : null);
            clone._setOverflow(source.overflow);
            clone._setWritingMode(source.writingMode);
            clone._setAlignment(source.alignment);
            return clone;
        }

        public static readonly TextStyleOptionCloner _textStyleOptionCloneMarker = new TextStyleOptionCloner();
    }
}
