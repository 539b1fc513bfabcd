/*
 * Extension methods that each write one group of per-point chart rules (labels, markers, borders,
 * background) into the options object through AddRuleProperty. Each also appends the returned
 * name-value text to the StringBuilder that AddDataPointRuleStyles hashes. Every group checks its
 * support flag on the plot definition first. An unsupported group adds nothing, except labels,
 * which still write a blank template.
 */
using System;
using System.Text;
using GrapeCity.ActiveReports.Core.ReportItems.Chart.RenderComponent;
using GrapeCity.ActiveReports.Extensibility.Rendering.Components;
using GrapeCity.ActiveReports.PageReportModel;
using GrapeCity.DataVisualization.Chart;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal static class RuleWriters
  {
    /// <summary>
    /// Writes a label's text, placement, text style and connecting-line rules, or a blank template
    /// when the plot has no point labels or the label value is null.
    /// </summary>
    public static void AppendLabelRules(this StringBuilder sb, ActionRuleOptions o, IPlotDataPoint pdp, IPlot plot, IChart ci)
    {
      if (plot.Definition.SupportsPointLabels)
      {
        if (pdp.DataLabel?.Value != null)
        {
          // An explicit label format wins; otherwise the value picks "0.##" for numbers or "g".
          var dataLabelStringFormat = string.IsNullOrEmpty(pdp.DataLabel.Style.Format) ? NumericFormatHelper.GetDefaultFormat(pdp.DataLabel.Value) : pdp.DataLabel.Style.Format;
          sb.Append(o.AddRuleProperty("text.template", TextFormatter.GetFormattedText(pdp.DataLabel.Value, dataLabelStringFormat, ci)));
          sb.Append(o.AddRuleProperty("text.position", pdp.DataLabel.TextPosition));
          sb.Append(o.AddRuleProperty("text.linePosition", pdp.DataLabel.LinePosition));
          sb.Append(o.AddRuleProperty("text.offset", pdp.DataLabel.Offset));

          // The label's IStyle is split into font settings and fill or stroke settings, and each
          // field is written as its own dotted property name.
          TextStyleOptions textStyle = StyleConverter.GetTextStyle(pdp.DataLabel.Style);
          StyleOption textElementStyle = StyleConverter.GetElementStyle(pdp.DataLabel.Style);

          sb.Append(o.AddRuleProperty("text.style.fill", textElementStyle.fill));
          sb.Append(o.AddRuleProperty("text.style.stroke", textElementStyle.stroke));
          sb.Append(o.AddRuleProperty("text.style.strokeDasharray", textElementStyle.strokeDasharray));
          sb.Append(o.AddRuleProperty("text.style.strokeWidth", textElementStyle.strokeWidth));
          sb.Append(o.AddRuleProperty("text.textStyle.color", textStyle.color));
          sb.Append(o.AddRuleProperty("text.textStyle.fontSize", textStyle.fontSize));
          sb.Append(o.AddRuleProperty("text.textStyle.fontFamily", textStyle.fontFamily));
          sb.Append(o.AddRuleProperty("text.textStyle.fontStyle", textStyle.fontStyle));
          sb.Append(o.AddRuleProperty("text.textStyle.fontWeight", textStyle.fontWeight));
          sb.Append(o.AddRuleProperty("text.textStyle.textDecoration.lineThrough", textStyle.textDecoration.lineThrough));
          sb.Append(o.AddRuleProperty("text.textStyle.textDecoration.underline", textStyle.textDecoration.underline));
          sb.Append(o.AddRuleProperty("text.textStyle.textDecoration.overline", textStyle.textDecoration.overline));

          // The IStyle overload of GetDashArray parses the line's border style by name, and the
          // Trim removes surrounding double quotes from its result.
          var connectingline = new StyleOption
          {
            stroke = ChartUtility.CreateColorOption(pdp.DataLabel.ConnectingLine.DefaultBorderColor),
            strokeDasharray = StyleConverter.GetDashArray(pdp.DataLabel.ConnectingLine).Trim('"'),
            strokeWidth = StyleConverter.GetStrokeWidth(pdp.DataLabel.ConnectingLine)
          };

          // The border style is converted to text and reparsed; a name that is not a
          // BorderDrawingStyle fails TryParse and takes the else branch, as NotSet does.
          if (Enum.TryParse(pdp.DataLabel.ConnectingLine.DefaultBorderStyle.ToString(), out BorderDrawingStyle result) &&
              result != BorderDrawingStyle.NotSet)
          {
            sb.Append(o.AddRuleProperty("text.linePosition", pdp.DataLabel.LinePosition));
            sb.Append(o.AddRuleProperty("text.connectingLineStyle.stroke", connectingline.stroke));
            sb.Append(o.AddRuleProperty("text.connectingLineStyle.strokeDasharray", connectingline.strokeDasharray));
            sb.Append(o.AddRuleProperty("text.connectingLineStyle.strokeWidth", connectingline.strokeWidth));
            // A visible connecting line is always written fully opaque.
            sb.Append(o.AddRuleProperty("text.connectingLineStyle.strokeOpacity", 1));
          }
          else
          {
            // Without a border style, the connecting line is given zero width.
            sb.Append(o.AddRuleProperty("style.connectingLine.strokeWidth", 0));
          }
        }
        else
        {
          sb.Append(o.AddRuleProperty("text.template", " "));
        }
      }
      else
      {
        // To prevent default settings in ChartStylingOptions from setting label templates)
        sb.Append(o.AddRuleProperty("text.template", " "));
      }
    }

    /// <summary>
    /// Writes marker fill and border rules only when the plot supports markers and this point's
    /// marker is visible; otherwise nothing is written.
    /// </summary>
    public static void AppendMarkerRules(this StringBuilder sb, ActionRuleOptions o, IPlotDataPoint pdp, IPlot plot)
    {
      if (plot.Definition.SupportsPointMarkers)
      {
        if (pdp.Marker.Visible)
        {
          sb.Append(o.AddRuleProperty("style.symbolFill", pdp.Marker.Style.BackgroundColor));
          if (Enum.TryParse(pdp.Marker.Style.DefaultBorderStyle.ToString(), out BorderDrawingStyle result) && result != BorderDrawingStyle.NotSet)
          {
            sb.Append(o.AddRuleProperty("style.symbolStroke", pdp.Marker.Style.DefaultBorderColor));
            sb.Append(o.AddRuleProperty("style.symbolStrokeDasharray", StyleConverter.GetDashArray(result)));
            // The border width goes from twips to pixels by dividing by 15, so 1pt (20 twips)
            // becomes about 1.33.
            sb.Append(o.AddRuleProperty("style.symbolStrokeWidth", pdp.Marker.Style.DefaultBorderWidth.ToTwips() / 15f));
          }
          else
          {
            // The null values are skipped by AddRuleProperty and only their names reach the
            // signature, so only the dash array "0" for Solid is actually added.
            sb.Append(o.AddRuleProperty("style.symbolStroke", null));
            sb.Append(o.AddRuleProperty("style.symbolStrokeDasharray", StyleConverter.GetDashArray(BorderDrawingStyle.Solid)));
            sb.Append(o.AddRuleProperty("style.symbolStrokeWidth", null));
          }
        }
      }
    }

    /// <summary>
    /// When the plot supports borders, a set style writes color, width and dash pattern; NotSet or
    /// an unparseable style writes only a zero stroke width.
    /// </summary>
    public static void AppendBorderRules(this StringBuilder sb, ActionRuleOptions o, IPlotDataPoint pdp, IPlot plot)
    {
      if (plot.Definition.SupportsPointBorders)
      {
        if (Enum.TryParse(pdp.Style.DefaultBorderStyle.ToString(), out BorderDrawingStyle result) && result != BorderDrawingStyle.NotSet)
        {
          sb.Append(o.AddRuleProperty("style.stroke", pdp.Style.DefaultBorderColor));
          // 2pt is 40 twips, which becomes about 2.67 pixels.
          sb.Append(o.AddRuleProperty("style.strokeWidth", pdp.Style.DefaultBorderWidth.ToTwips() / 15f));
          sb.Append(o.AddRuleProperty("style.strokeDasharray", StyleConverter.GetDashArray(result)));
        }
        else
        {
          sb.Append(o.AddRuleProperty("style.strokeWidth", 0));
        }
      }
    }

    /// <summary>
    /// The fill is written only for plots that support per-point backgrounds.
    /// </summary>
    public static void AppendBackgroundRules(this StringBuilder sb, ActionRuleOptions o, IPlotDataPoint pdp, IPlot plot)
    {
      if (plot.Definition.SupportsPointBackground)
      {
        sb.Append(o.AddRuleProperty("style.fill", pdp.Style.BackgroundColor));
      }
    }
  }
}
