/*
 * How far a radial gradient reaches: the farthest or closest corner or side.
 */
namespace GrapeCity.DataVisualization.Options
{
    public enum GradientExtentKeyword
    {
        FarthestCorner,
        ClosestSide,
        ClosestCorner,
        FarthestSide
    }
}
