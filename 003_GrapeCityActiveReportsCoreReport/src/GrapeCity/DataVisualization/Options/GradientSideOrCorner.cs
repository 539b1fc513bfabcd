/*
 * Has no named members; its default is an unnamed zero.
 */
namespace GrapeCity.DataVisualization.Options
{
    public enum GradientSideOrCorner
    {

    }
}
