/*
 * Gradient coordinate units; objectBoundingBox is the only member.
 */
namespace GrapeCity.DataVisualization.Options
{
    public enum GradientUnits
    {
        objectBoundingBox
    }
}
