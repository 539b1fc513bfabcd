/*
 * Named values numbered from zero in declaration order; left and Left, and center and Center, are
 * distinct members, so reordering changes their numbers.
 */
namespace GrapeCity.DataVisualization.Options
{
    public enum Position
    {
        left,
        right,
        bottom,
        top,
        Right,
        Top,
        Bottom,
        End,
        Start,
        Left,
        center,
        None,
        Center,
        Inside,
        Outside
    }
}
