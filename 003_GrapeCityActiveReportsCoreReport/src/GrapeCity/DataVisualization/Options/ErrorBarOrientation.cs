/*
 * Error bar orientation: Vertical, Auto or Horizontal; Vertical is the default.
 */
namespace GrapeCity.DataVisualization.Options
{
    public enum ErrorBarOrientation
    {
        Vertical,
        Auto,
        Horizontal
    }
}
