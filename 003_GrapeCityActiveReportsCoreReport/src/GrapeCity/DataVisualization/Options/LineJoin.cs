/*
 * Line joins: Bevel, Miter or Round; Bevel is zero.
 */
namespace GrapeCity.DataVisualization.Options
{
    public enum LineJoin
    {
        Bevel,
        Miter,
        Round
    }
}
