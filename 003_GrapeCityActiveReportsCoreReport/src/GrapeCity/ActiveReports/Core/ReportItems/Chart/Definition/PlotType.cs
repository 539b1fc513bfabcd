namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition
{
    /// <summary>
    /// Specifies a set of chart types.
    /// </summary>
    public enum PlotType
    {
        /// <summary>
        /// Column plot configuration with cartesian category axis and linear value axis, orientation is vertical.
        /// </summary>
        Column,
        /// <summary>
        /// Bar plot configuration with cartesian category axis and linear value axis, orientation is horizontal.
        /// </summary>
        Bar,
        /// <summary>
        /// Line plot configuration with cartesian category axis and linear value axis.
        /// </summary>
        Line,
        /// <summary>
        /// Pie plot configuration with polar linear-by-angle axis and linear-by-radius axis and inverse orientation.
        /// </summary>
        Pie,
        /// <summary>
        /// Area plot configuration with cartesian category axis and linear value axis, orientation is vertical.
        /// </summary>
        Area,
        /// <summary>
        /// Funnel plot configuration without axes.
        /// </summary>
        Pyramid,
        /// <summary>
        /// Funnel plot configuration without axes.
        /// </summary>
        Funnel,
        /// <summary>
        /// Scatter plot with linear X axis and Y value axis.
        /// </summary>
        Scatter,
        /// <summary>
        /// Scatter plot with linear X and Y value axes with bubble markers.
        /// </summary>
        Bubble,
        /// <summary>
        /// Gantt chart configuration without axes, based on Bar chart area with linear X chart axis and cartesian Y category axis with ordinal scale.
        /// </summary>
        Gantt,
        /// <summary>
        /// Price chart (financial chart) with day time category axis, candlestick markers and Price Y axes.
        /// </summary>
        Candlestick,
        /// <summary>
        /// Price chart (financial chart) with day time category axis, high-low-close markers and Price Y axes.
        /// </summary>
        HighLowClose,
        /// <summary>
        /// Price chart (financial chart) with day time category axis, high-low-open-close markers and Price Y axes.
        /// </summary>
        HighLowOpenClose,
        /// <summary>
        /// Column plot configuration with polar category axis and linear value axis by default.
        /// </summary>
        PolarColumn,
        /// <summary>
        /// Bar plot configuration with polar linear value axis and cartesian category axis by default.
        /// </summary>
        PolarBar,
        /// <summary>
        /// Area plot configuration with polar category axis and linear value axis by default.
        /// </summary>
        RadarArea,
        /// <summary>
        /// Scatter plot with polar category axis and linear value axis by default.
        /// </summary>
        RadarBubble,
        /// <summary>
        /// Scatter plot with polar category axis and linear value axis by default.
        /// </summary>
        RadarScatter,
        /// <summary>
        /// Line plot with polar category axis and linear value axis by default.
        /// </summary>
        RadarLine,
        /// <summary>
        /// Range plot with cartesian category axis and linear value axis.
        /// </summary>
        RangeArea,
        /// <summary>
        /// Range plot bars with linear value axis and cartesian category axis.
        /// </summary>
        RangeBar,
        /// <summary>
        /// Range plot with cartesian category axis and linear value axis.
        /// </summary>
        RangeColumn,
        /// <summary>
        /// Gauge plot with linear X and Y axes with gauge-type markers.
        /// </summary>
        Gauge,
        RadarBar,
        RadarColumn,
    }

    /// <summary>
    /// Specifies the axis scalings of linear, logarithmic, or percentage.
    /// </summary>
    public enum ValueScaleType
    {
        /// <summary>
        /// Linear scale.
        /// </summary>
        Linear,
        /// <summary>
        /// Logarithmic scale.
        /// </summary>
        Logarithmic,
        /// <summary>
        /// For Pyramid chart plot only.
        /// </summary>
        Ordinal,
        /// <summary>
        /// Percentage scale.
        /// </summary>
        Percentage,
    }
}
