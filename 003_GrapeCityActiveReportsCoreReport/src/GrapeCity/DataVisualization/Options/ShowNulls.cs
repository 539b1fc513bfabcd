/*
 * Named values numbered from zero; Connect and Connected are separate members.
 */
namespace GrapeCity.DataVisualization.Options
{
    public enum ShowNulls
    {
        Gaps,
        Zeros,
        Connect,
        ShowAsZero,
        Connected,
        Plot
    }
}
