/*
 * Turns an optional bar width into a usable value. A missing or NaN width gives 28, and any other
 * value is clamped to the range 0 to 1.
 */
using GrapeCity.ActiveReports.Core.Internal;
using GrapeCity.ActiveReports.Core.ReportItems.Chart;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal class BarWidthOptionPolicy : IBarWidthCalculator
  {
    public double buildBarWidthOption(IPlotModel plot, double? width)
    {
      if (!width.HasValue || DoubleHelper.isNaN(width))
      {
        return 28.0;
      }

      // For example, 1.5 becomes 1.0 and -0.2 becomes 0.0.
      if (width > 1.0)
      {
        width = 1.0;
      }

      if (width < 0.0)
      {
        width = 0.0;
      }

      return (double)width.Value;
    }

    public static readonly BarWidthOptionPolicy _policy = new BarWidthOptionPolicy();
  }
}
