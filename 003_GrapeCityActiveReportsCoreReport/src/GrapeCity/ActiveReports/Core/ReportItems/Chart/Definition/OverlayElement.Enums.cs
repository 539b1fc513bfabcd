namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition
{
    /// <summary>
    /// Specifies the pass used to draw chart elements (series, axes, ticks, markers, etc.) in the overlay drop-line element.
    /// </summary>
    public enum DisplayType
    {
        /// <summary>
        /// Use this pass to draw chart elements above the drop-line overlay elements.
        /// </summary>
        Front,
        /// <summary>
        /// Use this pass to draw chart elements under the drop-line overlay elements, which can also cause some chart elements to be hidden.
        /// </summary>
        Back,
        Axis,
        Plot,
    }

    /// <summary>
    /// Specifies the aggregation type used by reference line overlays.
    /// </summary>
    public enum ReferenceLineAggregateType
    {
        /// <summary>
        /// Sum of the values.
        /// </summary>
        Sum,
        /// <summary>
        /// Count of the values.
        /// </summary>
        Count,
        /// <summary>
        /// Average of the values.
        /// </summary>
        Average,
        /// <summary>
        /// Maximum of the values.
        /// </summary>
        Max,
        /// <summary>
        /// Minimum of the values.
        /// </summary>
        Min,
        /// <summary>
        /// Median of the values.
        /// </summary>
        Median,
        /// <summary>
        /// Percentile of the values.
        /// </summary>
        Percentile,
    }

    /// <summary>
    /// Specifies the type of overlay to draw.
    /// </summary>
    public enum OverlayType
    {
        /// <summary>
        /// Draws a reference line using the values from a field.
        /// </summary>
        ReferenceLine,
        /// <summary>
        /// Draws a reference band by creating a region between two reference lines.
        /// </summary>
        ReferenceBand,
        /// <summary>
        /// Draws a linear trendline using series data points.
        /// </summary>
        LinearTrendline,
        /// <summary>
        /// Draws an exponential trendline using series data points.
        /// </summary>
        ExponentialTrendline,
        /// <summary>
        /// Draws a power trendline using series data points.
        /// </summary>
        PowerTrendline,
        /// <summary>
        /// Draws a logarithmic trendline using series data points.
        /// </summary>
        LogarithmicTrendline,
        /// <summary>
        /// Draws a polynomial trendline using series data points.
        /// </summary>
        PolynomialTrendline,
        /// <summary>
        /// Draws a Fourier trendline using series data points.
        /// </summary>
        FourierTrendline,
        /// <summary>
        /// Draws a moving average trendline using series data points.
        /// </summary>
        MovingAverageTrendline,
        /// <summary>
        /// Draws a cumulative moving average trendline using the series data points.
        /// </summary>
        CumulativeMovingAverageTrendline,
        /// <summary>
        /// Draws an exponential moving average trendline using series data points.
        /// </summary>
        ExponentialMovingAverageTrendline,
        /// <summary>
        /// Draws a weighted moving average trendline using series data points.
        /// </summary>
        WeightedMovingAverageTrendline,
        /// <summary>
        /// Draws a moving annual total trendline using series data points.
        /// </summary>
        MovingAnnualTotalTrendline
    }
}
