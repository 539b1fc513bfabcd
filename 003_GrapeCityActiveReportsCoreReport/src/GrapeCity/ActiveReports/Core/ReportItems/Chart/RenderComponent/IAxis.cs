namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.RenderComponent
{
  using System;
  using System.Collections.Generic;

  /// <summary>
  /// Represents the axis of 1 axis chart.
  /// </summary>
  public interface IAxis
  {
    /// <summary>
    /// Gets a value that determines whether the axis line is displayed.
    /// </summary>
    bool AxisLine { get; }

    /// <summary>
    /// Gets the format of axis text..
    /// </summary>
    string Format { get; }

    /// <summary>
    /// Gets the axis label angle.
    /// </summary>
    int LabelAngle { get; }

    /// <summary>
    /// Gets the style of axis text.
    /// </summary>
    GrapeCity.ActiveReports.Extensibility.Rendering.Components.IStyle LabelStyle { get; }

    /// <summary>
    /// Gets a value that determines whether the axis text is displayed.
    /// </summary>
    bool Labels { get; }

    /// <summary>
    /// Gets the style of axis line.
    /// </summary>
    GrapeCity.ActiveReports.Extensibility.Rendering.Components.IStyle LineStyle { get; }

    /// <summary>
    /// Gets the logarithm base of chart.
    /// </summary>
    double LogBase { get; }

    /// <summary>
    /// Gets a value that determines whether the plot grid is displayed.
    /// </summary>
    bool MajorGrid { get; }

    /// <summary>
    /// Gets the style of plot grid.
    /// </summary>
    GrapeCity.ActiveReports.Extensibility.Rendering.Components.IStyle MajorGridStyle { get; }

    /// <summary>
    /// Gets the size of major tick.
    /// </summary>
    GrapeCity.ActiveReports.PageReportModel.Length MajorTickSize { get; }

    /// <summary>
    /// Gets the style of major tick.
    /// </summary>
    GrapeCity.ActiveReports.Extensibility.Rendering.Components.IStyle MajorTickStyle { get; }

    /// <summary>
    /// Gets a value that indicates whether the tick is displayed.
    /// </summary>
    GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition.TickMark MajorTicks { get; }

    /// <summary>
    /// Gets the interval of major tick and grid.
    /// </summary>
    object MajorUnit { get; }

    /// <summary>
    /// Gets the visible maximum value of the axis.
    /// </summary>
    object Max { get; }

    /// <summary>
    /// Gets the visible minimum value of the axis.
    /// </summary>
    object Min { get; }

    /// <summary>
    /// Gets a value that determines whether the minor grid is displayed.
    /// </summary>
    bool MinorGrid { get; }

    /// <summary>
    /// Gets the style of minor grid.
    /// </summary>
    GrapeCity.ActiveReports.Extensibility.Rendering.Components.IStyle MinorGridStyle { get; }

    /// <summary>
    /// Gets the size of minor tick.
    /// </summary>
    GrapeCity.ActiveReports.PageReportModel.Length MinorTickSize { get; }

    /// <summary>
    /// Gets the style of minor tick.
    /// </summary>
    GrapeCity.ActiveReports.Extensibility.Rendering.Components.IStyle MinorTickStyle { get; }

    /// <summary>
    /// Gets a value that indicates whether the tick is displayed.
    /// </summary>
    GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition.TickMark MinorTicks { get; }

    /// <summary>
    /// Gets the interval of minor tick and grid.
    /// </summary>
    object MinorUnit { get; }

    /// <summary>
    /// Gets the value at which the axis cross the perpendicular axis.
    /// </summary>
    object Origin { get; }

    /// <summary>
    /// Gets a value that determines how to handle an axis text that exceeds the plot area.
    /// </summary>
    GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition.AxisOverlappingLabels OverlappingLabels { get; }

    /// <summary>
    /// Gets plot referenced by the axis.
    /// </summary>
    IEnumerable<string> Plots { get; }

    /// <summary>
    /// Gets the placing position of the axis.
    /// </summary>
    GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition.AxisPosition Position { get; }

    /// <summary>
    /// Gets a value that determines whether the value is displayed in reverse order. This has no effect if scale type is Percentage.
    /// </summary>
    bool Reversed { get; }

    /// <summary>
    /// Gets the scale type of axis
    /// </summary>
    GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition.ValueScaleType Scale { get; }

    /// <summary>
    /// Gets the title of axis.
    /// </summary>
    string Title { get; }

    /// <summary>
    /// Gets the style of axis title.
    /// </summary>
    GrapeCity.ActiveReports.Extensibility.Rendering.Components.IStyle TitleStyle { get; }

    /// <summary>
    /// Gets the type of the axis.
    /// </summary>
    GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition.AxisType Type { get; }

    /// <summary>
    ///  Gets the width of the axis.
    /// </summary>
    double? Width { get; }

    /// <summary>
    ///  Gets the maximum width of the axis.
    /// </summary>
    double? MaxWidth { get; }

    /// <summary>
    ///  Gets the height of the axis.
    /// </summary>
    double? Height { get; }

    /// <summary>
    ///  Gets the maximum height of the axis.
    /// </summary>
    double? MaxHeight { get; }

    /// <summary>
    /// Gets the mode (level of detail shown) for date tick and text
    /// </summary>
    GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition.AxisDateMode DateMode { get; }

    /// <summary>
    /// Gets the value represents the label row count.
    /// </summary>
    int LabelRowCount { get; }

  }
}
