/*
 * Overlays a plot can carry: two reference kinds, ReferenceLine being the default, followed by
 * eleven trendline kinds including several moving-average variants.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legacy.Definition
{
  internal enum OverlayType
  {
    ReferenceLine,
    ReferenceBand,
    LinearTrendline,
    ExponentialTrendline,
    PowerTrendline,
    LogarithmicTrendline,
    PolynomialTrendline,
    FourierTrendline,
    MovingAverageTrendline,
    CumulativeMovingAverageTrendline,
    ExponentialMovingAverageTrendline,
    WeightedMovingAverageTrendline,
    MovingAnnualTotalTrendline
  }
}
