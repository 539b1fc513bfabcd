/*
 * Copies legend settings from a chart legend definition onto a legend series, with extra steps for
 * size and shape legends. The legacy serialized style is read only by FixBackgoundColor, to
 * replace a transparent or inherited background.
 */
using System.Collections.Generic;
using System.Linq;
using GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition;
using GrapeCity.ActiveReports.Rdl.Tools;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    static class LegendStyles
    {
        public static void CopyStyles(LegacyLegendDefinition chartOutputLegendProperties, LegendSeries legend, LegacyLegendStyle legendSerialize)
        {
            if (chartOutputLegendProperties != null)
            {
                legend.Hidden = chartOutputLegendProperties.Hidden;
                // Null range options are dropped, and each remaining one is copied into a new
                // object that carries only Title and To.
                if (legend is SizeLegendSeries sizeLegend)
                {
                    sizeLegend.RangeOptions.AddRange(chartOutputLegendProperties.RangeOptions
                        .Select(rangeOption => rangeOption == null
                            ? null
                            : new LegendRangeOption {Title = rangeOption.Title, To = rangeOption.To})
                        .Where(rangeOption => rangeOption != null));
                    sizeLegend.IconColor = chartOutputLegendProperties.IconColor;
                }

                if (legend is ShapeLegendSeries shapeLegend)
                {
                    shapeLegend.IconColor = chartOutputLegendProperties.IconColor;
                }

                legend.MaxHeight = chartOutputLegendProperties.MaxHeight;
                legend.MaxWidth = chartOutputLegendProperties.MaxWidth;
                legend.Orientation = EnumConverter.ConvertOrientation(chartOutputLegendProperties.Orientation);
                legend.Position = EnumConverter.ConvertPosition(chartOutputLegendProperties.Position);
                // If the definition's background is Transparent or Inherit, the color is read from
                // legendSerialize, so legendSerialize must then be non-null.
                legend.Style = FixBackgoundColor(chartOutputLegendProperties.Style, legendSerialize);
                legend.TextStyle = chartOutputLegendProperties.TextStyle;
                // An inherited font size is pinned to an explicit 10pt.
                if (legend.TextStyle.FontSize == "Inherit")
                    legend.TextStyle.FontSize = "10pt";
                legend.Title = chartOutputLegendProperties.Title;
                legend.TitleStyle = chartOutputLegendProperties.TitleStyle;
            }
        }

        /// <summary>
        /// If the style has a real background, it is returned as is. Otherwise a clone is returned
        /// with its background taken from the legacy style, so only the clone is changed.
        /// </summary>
        private static PageReportModel.Style FixBackgoundColor(PageReportModel.Style a, LegacyLegendStyle b)
        {
            if (a.BackgroundColor.ToString() == "Transparent" || a.BackgroundColor.ToString() == "Inherit")
            {
                var style = a.Clone();
                style.BackgroundColor = b.Style.BackgroundColor;
                return style;
            }

            return a;
        }
    }
}
