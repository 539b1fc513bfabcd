/*
 * Enumeration with one value, None, which is 0 and so the default.
 */
namespace GrapeCity.DataVisualization.Options
{
    public enum SelectionMode
    {
        None
    }
}
