/*
 * Declares the configuration of a plot: palette, null and NaN handling, angles and inner radius,
 * alignment, marker, hover and selection styles, data labels, tooltips, overlays, rules, trackers,
 * shapes and series styles. Every property has a setter; option() is the one method and returns a
 * nullable JSON element.
 */
using System.Collections.Generic;
using System.Text.Json;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface PlotConfigOption
    {
        List<PaletteColor>? palette { get; set; }
        /// <summary>
        /// NaN values and nulls are set separately but take their choices from the same ShowNulls
        /// type.
        /// </summary>
        ShowNulls showNaNs { get; set; }
        ShowNulls showNulls { get; set; }
        double sweep { get; set; }
        List<TooltipOption>? tooltip { get; set; }
        AxisMode axisMode { get; set; }
        IChartOptionsSerializable? bar { get; set; }
        ClippingMode clippingMode { get; set; }
        HAlign? hAlign { get; set; }
        IMarkerStyle? hoverStyle { get; set; }
        JsonElement? option();
        List<ConditionOption>? overlays { get; set; }
        List<IPluginConfig>? plugins { get; set; }
        /// <summary>
        /// Unlike overlays and plugins, rules carries no nullable marker, and neither do trackers
        /// and offset.
        /// </summary>
        List<OverlayRule> rules { get; set; }
        ISelectionStyleOption? selectedStyle { get; set; }
        TextStyle? selectedTextStyle { get; set; }
        List<ChartDataItem>? shapes { get; set; }
        double startAngle { get; set; }
        IMarkerStyle? style { get; set; }
        bool swapAxes { get; set; }
        bool? symbols { get; set; }
        List<DataLabelOptions2>? text { get; set; }
        TextStyle? textStyle { get; set; }
        ISelectionStyleOption? unselectedStyle { get; set; }
        TextStyle? unselectedTextStyle { get; set; }
        VAlign? vAlign { get; set; }
        LineAspect lineAspect { get; set; }
        List<ITracker> trackers { get; set; }
        IMarkerStyle? altStyle { get; set; }
        /// <summary>
        /// The global:: prefix makes SeriesStyle name the type in the global namespace rather than
        /// one of the imported ones.
        /// </summary>
        List<global::SeriesStyle>? seriesStyles { get; set; }
        GradientFillDirection? gradientFillDirection { get; set; }
        List<Dimension> offset { get; set; }
        double? innerRadius { get; set; }
    }
}
