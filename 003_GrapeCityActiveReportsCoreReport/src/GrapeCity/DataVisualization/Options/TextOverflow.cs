/*
 * Named values numbered from zero; Unbounded is 0, and Wrap and WordWrap are separate members.
 */
namespace GrapeCity.DataVisualization.Options
{
    public enum TextOverflow
    {
        Unbounded,
        Wrap,
        Clip,
        None,
        WordWrap,
        Visible,
        Hide,
        Truncate,
        Overlap,
        Rotation,
        scrollDownUp
    }
}
