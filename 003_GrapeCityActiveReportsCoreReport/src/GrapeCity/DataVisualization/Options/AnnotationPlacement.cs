/*
 * Annotation placements: INSIDE, OUTSIDE or End; INSIDE is the zero value.
 */
namespace GrapeCity.DataVisualization.Options
{
    public enum AnnotationPlacement
    {
        INSIDE,
        OUTSIDE,
        End
    }
}
