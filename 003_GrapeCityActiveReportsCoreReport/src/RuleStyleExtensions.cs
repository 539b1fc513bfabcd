/*
 * Builds chart styling rules for single data points and for whole series. AddDataPointRuleStyles
 * resets the options object, then runs the RuleWriters group writers in order on a shared
 * StringBuilder. Each property goes through AddRuleProperty, which adds non-empty values to the
 * options list and returns its name and value as text. The concatenated text is hashed into an
 * integer that identifies the point's set of properties. AddDataSeriesRuleStyles writes
 * series-level properties with the same helper but builds no such text.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using GrapeCity.ActiveReports.Core.Data;
using GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition;
using GrapeCity.ActiveReports.Core.ReportItems.Chart.RenderComponent;
using GrapeCity.ActiveReports.Core.Rendering;
using GrapeCity.ActiveReports.Core.Rendering.Expressions;
using GrapeCity.ActiveReports.Extensibility.Rendering.Components;
using GrapeCity.ActiveReports.PageReportModel;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.Enterprise.Data.Expressions;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal static class RuleStyleExtensions
  {
    private const string defaultRuleTarget = "DataPoint";

    /// <summary>
    /// Returns the hash of every property name plus value written for this point, so two points
    /// whose rules match name for name and value for value get the same number.
    /// </summary>
    public static int AddDataPointRuleStyles(
      this ActionRuleOptions o,
      IPlotDataPoint pdp,
      IPlot plot,
      IChart ci)
    {
      var sb = new System.Text.StringBuilder();
       o.targetElement = defaultRuleTarget;
      // A fresh list drops the properties left by any earlier call, so each call describes one
      // point only.
      o.properties = new List<PropertyDefinition>();

            if (plot.Definition.Type != PlotType.Candlestick)
            {
                sb.AppendBackgroundRules(o, pdp, plot);
            }
            else
            {
                // Candlestick points get a fill only from the comparison in
                // AddCandlistickBackgroundRule, never the plain per-point background.
                sb.AddCandlistickBackgroundRule(o, pdp, plot);
            }

            sb.AppendBorderRules(o, pdp, plot);
            sb.AppendLabelRules(o, pdp, plot, ci);
            sb.AppendMarkerRules(o, pdp, plot);

            // A null tooltip value, or no tooltip at all, takes the else branch; a single space
            // still passes AddRuleProperty's empty check, so a blank template is emitted instead
            // of nothing.
            if (pdp.ToolTip?.Value is object)
            {
                // An explicit tooltip format always wins; otherwise NumericFormatHelper chooses
                // "0.##" or "g" from the value itself.
                var dataValueStringFormat = string.IsNullOrEmpty(pdp.ToolTip.Format) ? NumericFormatHelper.GetDefaultFormat(pdp.ToolTip.Value) : pdp.ToolTip.Format;

                sb.Append(o.AddRuleProperty("tooltip.template", TextFormatter.GetFormattedText(pdp.ToolTip.Value, dataValueStringFormat, ci)));
            }
            else
            {
                sb.Append(o.AddRuleProperty("tooltip.template", " "));
            }

            // Opacity is written only when the plot definition's AppyDataTranform flag is set.
            if (plot.Definition.AppyDataTranform)
            {
                sb.Append(o.AddRuleProperty("style.fillOpacity", pdp.Opacity));
                sb.Append(o.AddRuleProperty("style.strokeOpacity", pdp.Opacity));
            }

            return sb.ToString().GetHashCode();
        }

        /// <summary>
        /// Fills the point with its background color only when DataValues[2] is greater than
        /// DataValues[3]. With fewer than four values, or a null at either index, nothing is
        /// written. For example, 12.5 and 10.0 add the fill, while 10.0 and 12.5 add nothing.
        /// </summary>
        public static void AddCandlistickBackgroundRule(this System.Text.StringBuilder sb, ActionRuleOptions o,
           IPlotDataPoint pdp, IPlot plot)
        {
            if (pdp.DataValues.Length > 3)
            {
                var value1 = pdp.DataValues[2];
                var value2 = pdp.DataValues[3];
                if (value1 is null || value2 is null)
                {
                    return;
                }

                // Values of one type are compared with IComparable; if that type does not
                // implement it, an ArgumentException is thrown.
                if (value1.GetType() == value2.GetType())
                {
                    // If the data is of the same type, compare just this.
                    if (!(value1 is IComparable c1) || !(value2 is IComparable c2))
                    {
                        throw new ArgumentException("Both values must be comparable.");
                    }
                    if (c1.CompareTo(c2) > 0)
                    {
                        sb.Append(o.AddRuleProperty("style.fill", pdp.Style.BackgroundColor));
                    }
                }
                else
                {
                    // Possibly we have Double and Decimal at the same time. Let's try to convert them to double and compare.
                    if (value1 is IConvertible IConvertible1 && value2 is IConvertible IConvertible2)
                    {
                        // Mixed types such as 5m and 4.5d are both converted to double, so 5 > 4.5
                        // adds the fill; if either value is not IConvertible, nothing is written.
                        if (Convert.ToDouble(IConvertible1) > Convert.ToDouble(IConvertible2))
                        {
                            sb.Append(o.AddRuleProperty("style.fill", pdp.Style.BackgroundColor));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The strings returned by AddRuleProperty are discarded here, since series rules need no
        /// signature.
        /// </summary>
        public static void AddDataSeriesRuleStyles(this ActionRuleOptions o, DataSeries ds, Plot plot, IExpressionEvaluatorService evalService)
        {
            o.AddRuleProperty("style.fillOpacity", ds.Opacity);
            o.AddRuleProperty("style.strokeOpacity", ds.Opacity);

            if (ds.Marker.Visible && plot.SupportsPointMarkers)
            {
                o.AddRuleProperty("style.symbolOpacity", ds.Marker.Opacity);
                o.AddRuleProperty("style.symbolStrokeOpacity", ds.Marker.BorderOpacity);
                o.AddRuleProperty("style.symbolSize", ds.Marker.Size);
                o.AddRuleProperty("style.symbolShape", ds.Marker.Shape.ToString());
            }
            else
            {
                // Without visible markers on a marker-capable plot, the symbol gets size 10, zero
                // stroke width and transparent fill and stroke.
                o.AddRuleProperty("style.symbolSize", 10);
                o.AddRuleProperty("style.symbolStrokeWidth", 0);
                o.AddRuleProperty("style.symbolFill", "transparent");
                o.AddRuleProperty("style.symbolStroke", "transparent");
            }

            // The series background is written only for plots without per-point backgrounds, and
            // only when it is set and not inherited.
            if (!plot.SupportsPointBackground)
            {
                if (!ds.Style.BackgroundColor.IsNullOrEmpty() && !ds.Style.BackgroundColor.IsInheritedValue())
                {
                    o.AddRuleProperty("style.fill", evalService.Evaluate(ds.Style.BackgroundColor));
                }
            }

            if (!plot.SupportsPointBorders)
            {
                if (evalService.Evaluate<BorderDrawingStyle>(ds.Style.Border.Style) != BorderDrawingStyle.NotSet)
                {
                    if (!ds.Style.BorderColor.Default.IsNullOrEmpty() && !ds.Style.BorderColor.Default.IsInheritedValue())
                    {
                        o.AddRuleProperty("style.stroke", evalService.Evaluate(ds.Style.BorderColor.Default));
                    }

                    // The width stays 1pt unless the series sets its own width.
                    Length borderWidth = new Length("1pt");
                    if (!ds.Style.Border.Width.IsInheritedValue())
                    {
                        Length.TryParse(evalService.Evaluate<string>(ds.Style.Border.Width), ref borderWidth);
                    }
                    // Twips divided by 15 gives pixels at 96 DPI: 1pt is 20 twips, so it becomes
                    // about 1.33.
                    o.AddRuleProperty("style.strokeWidth", borderWidth.ToTwips() / 15f);
                    o.AddRuleProperty("style.strokeDasharray", StyleConverter.GetDashArray(evalService.Evaluate<BorderDrawingStyle>(ds.Style.Border.Style)));
                }
                else
                {
                    // A NotSet border style gives the series a zero stroke width.
                    o.AddRuleProperty("style.strokeWidth", 0);
                }
            }
        }

        /// <summary>
        /// Adds the property only when its value's text is non-empty, but always returns the name
        /// followed by that text. For example, ("style.strokeWidth", 0) adds an entry and returns
        /// "style.strokeWidth0", while a null value adds nothing and returns just the name.
        /// </summary>
        public static string AddRuleProperty(this ActionRuleOptions theme, string name, object value)
        {
            //Null or empty properties are not rendered in acjson
            if (!String.IsNullOrEmpty(value?.ToString()))
            {
                theme.properties.Add(new NamedValueOptions { name = name, value = value });
            }
            return name + (value?.ToString() ?? "");
        }
    }
}
