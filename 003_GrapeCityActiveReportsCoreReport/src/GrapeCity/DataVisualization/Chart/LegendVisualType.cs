/*
 * Legend visual kinds; members differing only in case are separate values.
 */
namespace GrapeCity.DataVisualization.Chart
{
    public enum LegendVisualType
    {
        b,
        d,
        Discrete,
        custom,
        Gradient,
        notDisplay,
        Color
    }
}
