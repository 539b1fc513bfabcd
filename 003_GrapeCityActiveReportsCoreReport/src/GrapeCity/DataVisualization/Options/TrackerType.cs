/*
 * Named values numbered from zero, with Line as 0 and the default.
 */
namespace GrapeCity.DataVisualization.Options
{
    public enum TrackerType
    {
        Line,
        Band,
        CrossY,
        Cross,
        Level,
        Category,
        Value,
        None,
        Y
    }
}
