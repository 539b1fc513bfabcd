/*
 * Legend positions, including Plot; None is the zero default.
 */
namespace GrapeCity.DataVisualization.Options
{
    public enum LegendPosition
    {
        None,
        Right,
        Auto,
        Left,
        Top,
        Bottom,
        Plot
    }
}
