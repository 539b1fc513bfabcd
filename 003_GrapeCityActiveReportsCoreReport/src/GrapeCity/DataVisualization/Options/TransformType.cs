/*
 * Four named values, Aggregate through Unpivot, implicitly numbered 0 to 3.
 */
namespace GrapeCity.DataVisualization.Options
{
    public enum TransformType
    {
        Aggregate,
        Bin,
        Calculate,
        Unpivot
    }
}
