/*
 * Error amount kinds: standard deviation, standard error, percentage, fixed or custom.
 */
namespace GrapeCity.DataVisualization.Options
{
    public enum ErrorBarErrorType
    {
        StandardDeviation,
        StandardError,
        Percentage,
        Fixed,
        Custom
    }
}
