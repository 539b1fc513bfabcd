/*
 * Funnel shapes: Default, None, Triangle or Pyramid; Default is zero.
 */
namespace GrapeCity.DataVisualization.Options
{
    public enum FunnelType
    {
        Default,
        None,
        Triangle,
        Pyramid
    }
}
