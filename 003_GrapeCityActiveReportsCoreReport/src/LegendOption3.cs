/*
 * Chart legend options as read-only properties on top of the layout options: item, hover and title
 * text styles, padding and spacing, alignment, size limits, explicit items, value ranges,
 * gradient, sort order and legend type. Many settings are nullable enums, so each of them can be
 * left without a value. Only merge and position also have setters.
 */
using System.Collections.Generic;
using System.Text.Json;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface LegendOption3 : ILayoutOptions
    {
        TextStyle hoverStyle { get; }
        PaddingOption3 itemPadding { get; }
        Dimension itemSpace { get; }
        System.Nullable<GrapeCity.DataVisualization.Options.HAlign> hAlign { get; }
        Dimension height { get; }
        System.Collections.Generic.List<LegendItem> items { get; }
        System.Nullable<GrapeCity.DataVisualization.Options.Position> labelPosition { get; }
        Margin margin { get; }
        Dimension maxHeight { get; }
        Dimension maxWidth { get; }
        /// <summary>
        /// Series items that are merged; writable, unlike almost every other member here.
        /// </summary>
        System.Collections.Generic.List<SeriesItem> merge { get; set; }
        System.Nullable<GrapeCity.DataVisualization.Chart.Orientation> orientation { get; }
        PaddingOption3 padding { get; }
        System.Nullable<GrapeCity.DataVisualization.Options.LegendPosition> position { get; set; }
        System.Collections.Generic.List<IRangeOption> ranges { get; }
        Gradient gradient { get; }
        GrapeCity.DataVisualization.Options.SortOrder sortOrder { get; }
        IIconOption style { get; }
        string template { get; }
        TextStyle textStyle { get; }
        string title { get; }
        System.Nullable<GrapeCity.DataVisualization.Options.Position> titlePosition { get; }
        TextStyle titleStyle { get; }
        System.Nullable<GrapeCity.DataVisualization.Options.LegendType> type { get; }
        System.Nullable<GrapeCity.DataVisualization.Options.VAlign> vAlign { get; }
        Dimension width { get; }
    }
}
