/*
 * Easing for chart animation; Linear is the only member.
 */
namespace GrapeCity.DataVisualization.Options
{
    public enum AnimationEasing
    {
        Linear
    }
}
