/*
 * Formats a chart value with the chart's text layout service and falls back to the value's plain
 * ToString when there is no format, no service, or a cast or format error.
 */
using System;
using GrapeCity.ActiveReports.Core.ReportItems.Chart.RenderComponent;
using GrapeCity.ActiveReports.Extensibility.Rendering.Components;
using GrapeCity.ActiveReports.Rendering.Text;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal static class TextFormatter
  {
    public static string GetFormattedText(Object value, string format, IChart ci)
        {
            // A NaN double becomes empty text instead of "NaN".
            if (value is Double && Double.IsNaN((Double)value))
            {
                return string.Empty;
            }
            
            if (string.IsNullOrEmpty(format))
            {
                return value.ToString();
            }
            
            try
            {
                // The service is fetched from the chart and then asked for its chart-specific
                // instance; a null at either step falls back to ToString.
                var textLayoutService = (ITextLayoutService)ci.GetService(typeof(ITextLayoutService));
                if (textLayoutService != null)
                     textLayoutService = textLayoutService.GetTextLayoutService(ci);
                if (textLayoutService == null)
                {
                    return value.ToString();
                }
                return textLayoutService.Format(value, format);
            }
            catch(InvalidCastException)
            {
                return value.ToString();
            }
            catch(FormatException)
            {
                return value.ToString();
            }
        }
  }
}
