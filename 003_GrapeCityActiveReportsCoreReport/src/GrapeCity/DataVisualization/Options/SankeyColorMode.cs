/*
 * Five named values, implicitly numbered 0 to 4, with Source as 0.
 */
namespace GrapeCity.DataVisualization.Options
{
    public enum SankeyColorMode
    {
        Source,
        Target,
        Gradient,
        None,
        Value
    }
}
