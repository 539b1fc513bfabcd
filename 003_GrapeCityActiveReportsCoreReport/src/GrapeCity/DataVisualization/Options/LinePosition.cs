/*
 * Line positions; inside and Inside are separate members, and inside is zero.
 */
namespace GrapeCity.DataVisualization.Options
{
    public enum LinePosition
    {
        inside,
        Auto,
        Center,
        Inside,
        Outside,
        Closest
    }
}
