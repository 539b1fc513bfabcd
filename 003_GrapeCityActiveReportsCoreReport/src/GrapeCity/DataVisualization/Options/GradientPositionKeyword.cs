/*
 * Keyword positions for a gradient; Center is the zero value.
 */
namespace GrapeCity.DataVisualization.Options
{
    public enum GradientPositionKeyword
    {
        Center,
        Left,
        Right,
        CenterLeft,
        CenterRight,
        Top,
        Bottom
    }
}
