/*
 * Line end caps: Butt or Round; Butt is zero.
 */
namespace GrapeCity.DataVisualization.Options
{
    public enum LineCap
    {
        Butt,
        Round
    }
}
