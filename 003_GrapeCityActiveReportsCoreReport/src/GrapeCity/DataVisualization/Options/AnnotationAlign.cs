/*
 * Annotation alignments, horizontal and vertical alike; Center is the zero value.
 */
namespace GrapeCity.DataVisualization.Options
{
    public enum AnnotationAlign
    {
        Center,
        Middle,
        Left,
        Right,
        Top,
        Bottom,
        Match,
        After
    }
}
