/*
 * Two named values: Top is 0 and the default, and Start is 1.
 */
namespace GrapeCity.DataVisualization.Options
{
    public enum TitlePosition
    {
        Top,
        Start
    }
}
