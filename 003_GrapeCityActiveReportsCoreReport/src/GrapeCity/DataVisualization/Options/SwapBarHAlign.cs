/*
 * Four named values; Auto is 0 and so the default when unset.
 */
namespace GrapeCity.DataVisualization.Options
{
    public enum SwapBarHAlign
    {
        Auto,
        Left,
        Right,
        Center
    }
}
