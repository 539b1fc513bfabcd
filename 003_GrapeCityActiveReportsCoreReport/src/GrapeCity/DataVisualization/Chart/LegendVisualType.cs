namespace GrapeCity.DataVisualization.Chart
{
    public enum LegendVisualType
    {
        Discrete,
        custom,
        Gradient,
        notDisplay,
        Color
    }
}
