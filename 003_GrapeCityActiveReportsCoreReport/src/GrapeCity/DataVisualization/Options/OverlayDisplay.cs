/*
 * Overlay display modes from Always to AllElements; Always is zero.
 */
namespace GrapeCity.DataVisualization.Options
{
    public enum OverlayDisplay
    {
        Always,
        Front,
        ForeGround,
        Inherited,
        AllElements
    }
}
