/*
 * Animation modes; All is the only member and the default.
 */
namespace GrapeCity.DataVisualization.Options
{
    public enum AnimationMode
    {
        All
    }
}
