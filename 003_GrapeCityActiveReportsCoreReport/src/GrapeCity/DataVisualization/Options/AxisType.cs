namespace GrapeCity.DataVisualization.Options
{
    public enum AxisType
    {
        horizontal,
        vertical,
        Primary,
        Secondary,
        LinearAxis,
        xAxis,
        yAxis
    }
}
