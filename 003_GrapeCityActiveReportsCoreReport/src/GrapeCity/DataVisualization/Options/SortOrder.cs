/*
 * Named values numbered from zero, so None is 0 and is the default of any unset SortOrder.
 */
namespace GrapeCity.DataVisualization.Options
{
    public enum SortOrder
    {
        None,
        Descending,
        DataOriginal,
        Reverse,
        CategoryAscending,
        CategoryDescending,
        Ascending,
        SpecifiedOrder
    }
}
