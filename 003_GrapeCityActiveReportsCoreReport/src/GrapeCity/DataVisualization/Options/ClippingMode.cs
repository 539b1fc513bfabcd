/*
 * Clipping modes: None, Clip or Fit; None is the default.
 */
namespace GrapeCity.DataVisualization.Options
{
    public enum ClippingMode
    {
        None,
        Clip,
        Fit
    }
}
