namespace GrapeCity.DataVisualization.Options
{
    public enum AnnotationPlacement
    {
        Inside,
        Outside,
        End,
        INSIDE = Inside,
        OUTSIDE = Outside
    }
}
