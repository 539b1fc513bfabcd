/*
 * Axis positions of the options layer; None and none, and Outside and outside, are distinct
 * members, and None is zero.
 */
namespace GrapeCity.DataVisualization.Options
{
    public enum AxisPosition
    {
        None,
        Near,
        Far,
        none,
        Less,
        Greater,
        Center,
        Hide,
        Start,
        Outside,
        normal,
        InsideAutoHide,
        Left,
        Inside,
        Bottom,
        opposite,
        top,
        Top,
        outside
    }
}
