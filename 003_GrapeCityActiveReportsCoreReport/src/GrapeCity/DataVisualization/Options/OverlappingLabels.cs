/*
 * Overlapping label handling; case variants such as Auto and auto are distinct values.
 */
namespace GrapeCity.DataVisualization.Options
{
    public enum OverlappingLabels
    {
        Auto,
        Show,
        visible,
        Default,
        hide,
        hidden,
        None,
        ShiftData,
        auto
    }
}
