/*
 * Where a data label stands against an axis: Far, Center or Outside.
 */
namespace GrapeCity.DataVisualization.Options
{
    public enum DataLabelAxisPlacement
    {
        Far,
        Center,
        Outside
    }
}
