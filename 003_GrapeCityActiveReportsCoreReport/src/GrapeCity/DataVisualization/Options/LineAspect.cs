/*
 * Line drawing kinds: default, spline, monotone spline or polyline.
 */
namespace GrapeCity.DataVisualization.Options
{
    public enum LineAspect
    {
        Default,
        Spline,
        SplineMonotone,
        Polyline
    }
}
