/*
 * Concat kinds: Custom, End, fillAll, Start, GroupStart or GroupEnd; Custom is zero.
 */
namespace GrapeCity.DataVisualization.Options
{
    public enum ConcatType
    {
        Custom,
        End,
        fillAll,
        Start,
        GroupStart,
        GroupEnd
    }
}
