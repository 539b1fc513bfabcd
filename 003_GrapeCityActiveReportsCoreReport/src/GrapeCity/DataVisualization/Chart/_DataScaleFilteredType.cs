/*
 * What a data scale is filtered by: category, details or data values, a data point, or the
 * viewport.
 */
namespace GrapeCity.DataVisualization.Chart
{
    public enum _DataScaleFilteredType
    {
        FilteredByCategoryValue,
        FilteredByDetailsValue,
        FilteredByDataValue,
        DataPoint,
        Viewport
    }
}
