/*
 * Connecting line kinds: Always or LeaderLine; Always is the default.
 */
namespace GrapeCity.DataVisualization.Options
{
    public enum ConnectingLineType
    {
        Always,
        LeaderLine
    }
}
