/*
 * Named values numbered from zero; Out and In are members separate from Outside and Inside.
 */
namespace GrapeCity.DataVisualization.Options
{
    public enum TickMark
    {
        Outside,
        None,
        Inside,
        Cross,
        Both,
        Out,
        In
    }
}
