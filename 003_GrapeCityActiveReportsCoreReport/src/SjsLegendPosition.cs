/*
 * Lists the five places where a legend can be positioned.
 */
namespace GrapeCity.DataVisualization.Options
{
    public enum SjsLegendPosition
    {
        Left,
        Right,
        Top,
        Bottom,
        TopRight
    }
}
