/*
 * Series grouping modes such as stack, cluster, mirror and overlay; Stack is zero.
 */
namespace GrapeCity.DataVisualization.Options
{
    public enum Group
    {
        Stack,
        Right,
        Cluster,
        None,
        Left,
        Mirror,
        Overlay
    }
}
