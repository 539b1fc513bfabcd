/*
 * Named values; lowercase and capitalized spellings such as inside and Inside are distinct
 * members.
 */
namespace GrapeCity.DataVisualization.Options
{
    public enum TextPosition
    {
        inside,
        auto,
        center,
        outside,
        Center,
        Outside,
        Inside,
        Auto,
        Edge,
        Smart,
        Above
    }
}
