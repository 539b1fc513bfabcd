/*
 * Axis modes of the options layer, apart from the chart definition's AxisMode. Names differing
 * only in case, such as Cartesian and CARTESIAN, are distinct values, and Cluster is zero.
 */
namespace GrapeCity.DataVisualization.Options
{
    public enum AxisMode
    {
        Cluster,
        Both,
        Polygonal,
        Radial,
        Circular,
        Innerverse,
        CARTESIAN,
        XY,
        Cartesian,
        Polar,
        Normal,
        Category,
        Quadrant,
        Cross,
        Primary,
        polygonal,
        radial,
        Value,
        BESTFITFREE,
        FREE,
        throughCenter,
        stacked
    }
}
