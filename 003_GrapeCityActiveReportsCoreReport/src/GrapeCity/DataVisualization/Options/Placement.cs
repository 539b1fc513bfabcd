/*
 * Named values; Auto and auto, and Right and right, are distinct members with separate numbers.
 */
namespace GrapeCity.DataVisualization.Options
{
    public enum Placement
    {
        Auto,
        Bottom,
        Top,
        Left,
        auto,
        Right,
        right,
        top,
        left,
        bottom
    }
}
