/*
 * Font styles for chart text; Normal is the only member.
 */
namespace GrapeCity.DataVisualization.Chart
{
    public enum FontStyle
    {
        Normal
    }
}
