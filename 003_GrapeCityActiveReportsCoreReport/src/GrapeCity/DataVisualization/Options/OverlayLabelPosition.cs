/*
 * Nine overlay label positions, combining top, middle or bottom with left, center or right.
 */
namespace GrapeCity.DataVisualization.Options
{
    public enum OverlayLabelPosition
    {
        TopLeft,
        TopCenter,
        BottomCenter,
        BottomLeft,
        TopRight,
        BottomRight,
        MiddleLeft,
        MiddleRight,
        MiddleCenter
    }
}
