/*
 * Named values numbered from zero in declaration order; Nonzero and NonZero are distinct members.
 */
namespace GrapeCity.DataVisualization.Options
{
    public enum PathFillType
    {
        Nonzero,
        EvenOdd,
        FillNonZero,
        NonZero,
        ByNonzeroRule,
        Winding
    }
}
