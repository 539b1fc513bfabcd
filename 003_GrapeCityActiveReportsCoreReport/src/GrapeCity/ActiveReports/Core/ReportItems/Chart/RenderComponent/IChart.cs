namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.RenderComponent
{
  using System;
  using System.Collections.Generic;
  using GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition;
  using GrapeCity.ActiveReports.Extensibility.Rendering.Components;

  /// <summary>
  /// Represents the chart.
  /// </summary>
  public interface IChart : GrapeCity.ActiveReports.Extensibility.Rendering.Components.IDataRegion, GrapeCity.ActiveReports.Extensibility.Rendering.Components.IOverflowItem, GrapeCity.ActiveReports.Extensibility.Rendering.Components.IReportItem, GrapeCity.ActiveReports.Extensibility.Rendering.Components.IRenderComponent, System.IServiceProvider, GrapeCity.ActiveReports.Extensibility.Rendering.Components.IDocumentMapItem, GrapeCity.ActiveReports.Extensibility.Rendering.Components.ISectionRegion, GrapeCity.ActiveReports.Extensibility.Rendering.Components.IPageRegion, GrapeCity.ActiveReports.Extensibility.Rendering.Components.IStaticItem
  {
    /// <summary>
    /// Gets the footer of chart.
    /// </summary>
    IHeaderFooter Footer { get; }

    /// <summary>
    /// Gets the heaer of chart.
    /// </summary>
    IHeaderFooter Header { get; }

    /// <summary>
    /// Gets the built-in color palette of plots in chart series.
    /// </summary>
    ChartPalette Palette { get; }

    /// <summary>
    /// Gets the custom color palette of plots in chart series.
    /// </summary>
    string[] CustomPalette { get; }

    /// <summary>
    /// Gets the plot area of chart.
    /// </summary>
    IPlotArea PlotArea { get; }

    /// <summary>
    ///  Gets the plots in chart. This is a read-only property.
    /// </summary>
    IItemCollection<IPlot> Plots { get; }

    /// <summary>
    /// Gets the actions.
    /// </summary>
    IDictionary<string, GrapeCity.ActiveReports.Extensibility.Rendering.Components.IAction> Actions { get; }

  }
}
