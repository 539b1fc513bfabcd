/*
 * Horizontal alignments; Center is zero, and Middle is a separate value.
 */
namespace GrapeCity.DataVisualization.Options
{
    public enum HAlign
    {
        Center,
        Left,
        Right,
        Far,
        None,
        Auto,
        Middle
    }
}
