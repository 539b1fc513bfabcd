/*
 * Symbol layout choices: Meet or Default; Meet is the zero value.
 */
namespace GrapeCity.DataVisualization.Chart
{
    public enum SymbolLayout
    {
        Meet,
        Default
    }
}
