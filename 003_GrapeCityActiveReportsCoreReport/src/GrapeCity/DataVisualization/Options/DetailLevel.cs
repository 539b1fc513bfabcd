/*
 * Levels of detail from Total to Item; Total is zero.
 */
namespace GrapeCity.DataVisualization.Options
{
    public enum DetailLevel
    {
        Total,
        Group,
        Trellis,
        Series,
        Detail,
        List,
        Item
    }
}
