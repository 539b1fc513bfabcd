/*
 * Text writing modes; Vertical, not Default, holds the zero value.
 */
namespace GrapeCity.DataVisualization.Chart
{
    public enum TextWritingMode
    {
        Vertical,
        TopToBottomRightToLeft,
        Default,
        TopDownVertical
    }
}
