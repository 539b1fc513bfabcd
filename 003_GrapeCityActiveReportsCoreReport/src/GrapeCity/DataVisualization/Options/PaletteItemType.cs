/*
 * Palette item kinds: Color, DataPoints or Index; Color is zero.
 */
namespace GrapeCity.DataVisualization.Options
{
    public enum PaletteItemType
    {
        Color,
        DataPoints,
        Index
    }
}
