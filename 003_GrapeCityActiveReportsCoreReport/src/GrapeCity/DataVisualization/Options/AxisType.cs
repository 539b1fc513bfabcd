/*
 * Axis kinds of the options layer; X is zero, and xAxis is a separate value.
 */
namespace GrapeCity.DataVisualization.Options
{
    public enum AxisType
    {
        X,
        Y,
        horizontal,
        vertical,
        Primary,
        Secondary,
        LinearAxis,
        xAxis,
        yAxis
    }
}
