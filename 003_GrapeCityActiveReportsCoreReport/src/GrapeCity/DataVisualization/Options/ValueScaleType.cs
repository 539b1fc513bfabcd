/*
 * Named values numbered from zero; Linear, linear and _linear are three distinct members, so code
 * that matches one spelling does not match the other two.
 */
namespace GrapeCity.DataVisualization.Options
{
    public enum ValueScaleType
    {
        Ordinal,
        Linear,
        DateTime,
        Unknown,
        Date,
        Nominal,
        Log,
        Time,
        linear,
        Number,
        Logarithmic,
        _linear,
        pareto,
        percent,
        proportion,
        Category,
        Continuous,
        Percentage,
        categorical
    }
}
