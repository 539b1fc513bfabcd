/*
 * Enumeration whose only value, Index, is 0 and the default.
 */
namespace GrapeCity.DataVisualization.Options
{
    public enum SymbolItemType
    {
        Index
    }
}
