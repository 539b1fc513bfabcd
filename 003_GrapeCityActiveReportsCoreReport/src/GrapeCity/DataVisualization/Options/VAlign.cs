/*
 * Four named values; Top is 0, and Middle and Center are distinct members numbered 1 and 2.
 */
namespace GrapeCity.DataVisualization.Options
{
    public enum VAlign
    {
        Top,
        Middle,
        Center,
        Bottom
    }
}
