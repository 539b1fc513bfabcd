/*
 * Annotation positions; Center and CENTER are separate members, and Outside is zero.
 */
namespace GrapeCity.DataVisualization.Options
{
    public enum AnnotationPosition
    {
        Outside,
        Auto,
        Inside,
        CENTER,
        RIGHT,
        ABOVE,
        Near,
        Center,
        Bottom
    }
}
