/*
 * Data label angle kinds; JunctionLine is the zero value.
 */
namespace GrapeCity.DataVisualization.Options
{
    public enum DataLabelAngleType
    {
        JunctionLine,
        Horizontal,
        PerpendicularToY,
        InformationDensity,
        Radial
    }
}
