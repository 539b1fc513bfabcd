/*
 * Aggregate kinds; Sum is zero, and None, none and _none are distinct values.
 */
namespace GrapeCity.DataVisualization.Options
{
    public enum Aggregate
    {
        Sum,
        None,
        count,
        Count,
        Average,
        Auto,
        none,
        _none
    }
}
