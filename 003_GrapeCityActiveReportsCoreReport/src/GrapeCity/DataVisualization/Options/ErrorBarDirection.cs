/*
 * Error bar directions: Minus, Plus or Both; Minus is zero.
 */
namespace GrapeCity.DataVisualization.Options
{
    public enum ErrorBarDirection
    {
        Minus,
        Plus,
        Both
    }
}
