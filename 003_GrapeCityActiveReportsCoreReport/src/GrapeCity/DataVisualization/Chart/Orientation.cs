/*
 * Orientations; Horizontal and horizontal are distinct members with distinct values.
 */
namespace GrapeCity.DataVisualization.Chart
{
    public enum Orientation
    {
        Horizontal,
        Vertical,
        horizontal,
        vertical
    }
}
