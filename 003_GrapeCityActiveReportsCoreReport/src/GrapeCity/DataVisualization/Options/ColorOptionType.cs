/*
 * Gradient kinds a color option can take: linear, radial, sweep or conic.
 */
namespace GrapeCity.DataVisualization.Options
{
    public enum ColorOptionType
    {
        LinearGradient,
        RadialGradient,
        SweepGradient,
        ConicGradient
    }
}
