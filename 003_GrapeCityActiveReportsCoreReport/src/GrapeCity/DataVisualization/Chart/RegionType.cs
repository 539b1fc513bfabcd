/*
 * Has no named members; its default is an unnamed zero.
 */
namespace GrapeCity.DataVisualization.Chart
{
    public enum RegionType
    {

    }
}
