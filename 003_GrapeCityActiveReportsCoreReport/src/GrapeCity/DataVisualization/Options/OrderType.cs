/*
 * Order kinds; None is the only member and the default.
 */
namespace GrapeCity.DataVisualization.Options
{
    public enum OrderType
    {
        None
    }
}
