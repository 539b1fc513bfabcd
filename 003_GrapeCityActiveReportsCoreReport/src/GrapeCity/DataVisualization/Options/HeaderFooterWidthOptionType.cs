/*
 * Header or footer width options; Auto is the only member.
 */
namespace GrapeCity.DataVisualization.Options
{
    public enum HeaderFooterWidthOptionType
    {
        Auto
    }
}
