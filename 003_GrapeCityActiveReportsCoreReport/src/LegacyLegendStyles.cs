/*
 * Copies a legacy legend's serialized settings onto a legend series: it converts orientation and
 * position and clones the three style objects.
 */
using GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    static class LegacyLegendStyles
    {
        public static void CopyStyles(LegacyLegendDefinition chartOutputLegendProperties, LegendSeries legend, LegacyLegendStyle legendSerialize)
        {
            // Nothing is copied when there is no serialized style. The size limits are taken from
            // the definition only when a definition is given.
            if (legendSerialize != null)
            {
                legend.Hidden = legendSerialize.Hidden;
                legend.Orientation = EnumConverter.ConvertOrientation(legendSerialize.Orientation);
                legend.Position = EnumConverter.ConvertPosition(legendSerialize.Position);
                legend.Style = legendSerialize.Style.Clone();
                legend.TextStyle = legendSerialize.TextStyle.Clone();
                legend.TitleStyle = legendSerialize.TitleStyle.Clone();
                if (chartOutputLegendProperties != null)
                {
                    legend.MaxHeight = chartOutputLegendProperties.MaxHeight;
                    legend.MaxWidth = chartOutputLegendProperties.MaxWidth;
                }
            }
        }
    }
}
