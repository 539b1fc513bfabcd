using System;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition
{
    /// <summary>
    /// Specifies the contents of a legend.
    /// </summary>
    [Flags]
    public enum LegendType
    {
        /// <summary>
        /// Use series colors in the legend.
        /// </summary>
        Color = 1,
        /// <summary>
        /// Use series shapes in the legend.
        /// </summary>
        Shape = 2,
        /// <summary>
        /// Use series sizes in the legend.
        /// </summary>
        Size = 4,
    }

    /// <summary>
    /// Specifies the legend's orientation.
    /// </summary>
    public enum Orientation
    {
        /// <summary>
        /// Horizontal orientation.
        /// </summary>
        Horizontal,
        /// <summary>
        /// Vertical orientation.
        /// </summary>
        Vertical,
    }

    /// <summary>
    /// Specifies the legend's position.
    /// </summary>
    public enum Position
    {
        /// <summary>
        /// Places the legend at the bottom of the chart area.
        /// </summary>
        Bottom = 0,
        /// <summary>
        /// Places the legend at the left of the chart area.
        /// </summary>
        Left,
        /// <summary>
        /// Places the legend at the right of the chart area.
        /// </summary>
        Right,
        /// <summary>
        /// Places the legend at the top of the chart area.
        /// </summary>
        Top,
    }

    /// <summary>
    /// Specifies the legend's mode.
    /// </summary>
    public enum LegendMode
    {
        /// <summary>
        /// Disable legend.
        /// </summary>
        None,
        /// <summary>
        /// Add a legend item for each value returned by a group expression specified by the <see cref="LegendItemsBase.ValuesExpression"/> property.
        /// </summary>
        DataValues,
        /// <summary>
        /// Add a legend item for each series specified by the <see cref="Chart"/>'s <see cref="BaseSeries.DataSeriesGroup"/> property.
        /// </summary>
        SeriesGroups,
        /// <summary>
        /// Add legend items for each value returned by a group expression specified by the <see cref="CustomLegend.Fields"/> property.
        /// </summary>
        Custom,
    }
}
