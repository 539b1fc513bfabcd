/*
 * Data label shapes: Bubble or RoundedRectangle; Bubble is zero.
 */
namespace GrapeCity.DataVisualization.Options
{
    public enum DataLabelShapeType
    {
        Bubble,
        RoundedRectangle
    }
}
