/*
 * Converts chart definitions from the report model into DataVisualization option objects: one
 * legend option per legend series, plus a flat list of overlay, annotation and pointer options for
 * a plot. LegendOptionBuilder.GetLegendOption maps enums, text styles, icon colours, sizing limits
 * and range buckets from an ILegendSeries onto a single LegendOption.
 * OverlayOptionBuilder.GetOverlayOptions walks a plot config's overlays first, then its custom
 * labels, then its pointers. It appends ConditionOption objects in that order, and each pointer
 * adds two entries. Both builders are static, and the only shared state is the read-only list of
 * predefined field tokens used when naming overlay fields.
 */
using GrapeCity.ActiveReports.Core.ReportItems.Chart.RenderComponent;
using GrapeCity.ActiveReports.Core.ReportItems.Chart.Rendering;
using GrapeCity.ActiveReports.Extensibility.Rendering.Components;
using GrapeCity.DataVisualization.Options;
using GrapeCity.Enterprise.Data.Expressions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Builds the legend option for one legend series; the private helpers handle enum mapping,
    /// range buckets and icon styling.
    /// </summary>
    static class LegendOptionBuilder
    {
        /// <summary>
        /// Only Horizontal and Vertical are mapped, and any other value throws. The nullable return
        /// type is never actually null here.
        /// </summary>
        private static GrapeCity.DataVisualization.Chart.Orientation? ToOrientation(GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition.Orientation legendOrientation)
        {
            switch (legendOrientation)
            {
                case GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition.Orientation.Horizontal:
                    return GrapeCity.DataVisualization.Chart.Orientation.Horizontal;
                case GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition.Orientation.Vertical:
                    return GrapeCity.DataVisualization.Chart.Orientation.Vertical;
                default:
                    throw new ArgumentOutOfRangeException(nameof(legendOrientation), legendOrientation, null);
            }
        }

        /// <summary>
        /// Unlike ToOrientation, an unrecognised position does not throw; it falls back to None,
        /// which hides the legend.
        /// </summary>
        private static LegendPosition ToLegendPosition(GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition.Position position)
        {
            switch (position)
            {
                case GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition.Position.Bottom:
                    return LegendPosition.Bottom;
                case GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition.Position.Left:
                    return LegendPosition.Left;
                case GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition.Position.Right:
                    return LegendPosition.Right;
                case GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition.Position.Top:
                    return LegendPosition.Top;
                default:
                    return LegendPosition.None;
            }
        }

        public static LegendOption3 GetLegendOption(ILegendSeries legendSeries)
        {
            // Hidden forces the position to None, but the orientation is still converted, so an
            // unmapped orientation throws even for a hidden legend. Gradient legends are always
            // switched off.
            var legendOption = new LegendOption
            {
                gradient = new EnabledFlag { enabled = false },
                position = legendSeries.Hidden ? LegendPosition.None : ToLegendPosition(legendSeries.Position),
                orientation = ToOrientation(legendSeries.Orientation),
                textStyle = StyleConverter.GetTextStyle(legendSeries.TextStyle),
                titleStyle = StyleConverter.GetTextStyle(legendSeries.TitleStyle)
            };
            var style = legendSeries.Style;
            var legendType = legendSeries.Type;
            // Only Shape and Size legends pass their IconColor on; every other type passes null,
            // so the icon option's iconColor stays null.
            var usesIconColor = legendType == GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition.LegendType.Shape ||
                    legendType == GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition.LegendType.Size
                    ? true
                    : false;
            legendOption.style = GetIconOption(style, usesIconColor ? legendSeries.IconColor : null);
            legendOption.padding = StyleConverter.GetPaddings(legendSeries.Style);
            // A null title is normalised to an empty string, so the option never carries a null
            // title.
            legendOption.title = string.IsNullOrEmpty(legendSeries.Title) ? string.Empty : legendSeries.Title;
            // The conversion goes by enum name, so each definition LegendType name must also exist
            // in the options LegendType enum.
            legendOption.type = ChartUtility.ParseEnum<GrapeCity.DataVisualization.Options.LegendType>(legendSeries.Type.ToString());
            // Size legends describe a bucket with both bounds through the from and to
            // placeholders; every other type shows a single value. Both use the general format.
            legendOption.template = legendSeries.Type == GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition.LegendType.Size
                ? "{from:g}-{to:g}"
                : "{value:g}";
            // Maximum height and width are passed as percentage value options. When a limit is
            // absent the option stays null rather than getting a default.
            legendOption.maxHeight = legendSeries.MaxHeight.HasValue ? ChartUtility.CreateValueOption(legendSeries.MaxHeight.Value, ValueOptionType.Percentage) : null;
            legendOption.maxWidth = legendSeries.MaxWidth.HasValue ? ChartUtility.CreateValueOption(legendSeries.MaxWidth.Value, ValueOptionType.Percentage) : null;
            var result = legendOption;
            // Range buckets only make sense for Size legends, so other legend types never carry
            // ranges even if RangeOptions is populated.
            if (legendSeries.Type == GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition.LegendType.Size)
            {
                result.ranges = GetRanges(legendSeries.RangeOptions);
            }
            return result;
        }

        /// <summary>
        /// Returns null, not an empty list, when there are no range options. Each bucket carries
        /// only its upper bound (to) and an optional title, and empty titles become null.
        /// </summary>
        private static List<IRangeOption> GetRanges(IItemCollection<ILegendRangeOption> rangeOptions)
        {
            if (rangeOptions == null || rangeOptions.Count == 0)
            {
                return null;
            }
            return rangeOptions.Select(option => new TitledRangeOption
            {
                to = option.To,
                title = string.IsNullOrEmpty(option.Title) ? null : option.Title
            })
                    .ToList<IRangeOption>();
        }

        /// <summary>
        /// The legend icon takes its fill from the background colour and its stroke from the
        /// default border colour. iconColor is set only when a non-empty colour string is supplied.
        /// </summary>
        private static IIconOption GetIconOption(IStyle style, string iconColor = null)
        {
            return new IconColorOption
            {
                iconColor = string.IsNullOrEmpty(iconColor) ? null : ChartUtility.CreateColorOption(iconColor),
                fill = ChartUtility.CreateColorOption(style.BackgroundColor),
                stroke = ChartUtility.CreateColorOption(style.DefaultBorderColor),
                strokeDasharray = StyleConverter.GetDashArray(style),
                strokeWidth = StyleConverter.GetStrokeWidth(style)
            };
        }
    }

    /// <summary>
    /// Turns a plot's overlays, custom labels and pointers into annotation and condition options
    /// for the chart.
    /// </summary>
    static class OverlayOptionBuilder
    {
        /// <summary>
        /// Display is converted by enum name through Enum.Parse, which throws if the name has no
        /// counterpart in OverlayDisplay. Any axis other than X is treated as Y.
        /// </summary>
        private static ConditionOption CreateReferenceBand(IOverlay overlay)
        {
            return new AxisRangeOptions
            {
                style = CreateStyle(overlay),
                display = ((OverlayDisplay)Enum.Parse(typeof(OverlayDisplay), overlay.Display.ToString())),
                axis = overlay.Axis == GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition.AxisType.X ? AxisType.X : AxisType.Y,
                start = overlay.Start,
                end = overlay.End
            };
        }

        /// <summary>
        /// Custom labels always become front-drawn, unrotated text annotations anchored at their
        /// centre.
        /// </summary>
        private static ConditionOption CreateCustomLabel(ICustomLabel customLabel)
        {
            var annotation = new CustomLabelAnnotation
            {
                type = "Text",
                display = OverlayDisplay.Front,
                angle = 0.0,
                pointPath = "center",
                position = AnnotationPosition.Center,
                text = customLabel.Text
            };
            // The offset is stored as an "x,y" string in points, built from OffsetX then OffsetY.
            // For example, 3 and 1.5 points give "3,1.5".
            GrapeCity.ActiveReports.PageReportModel.Length offset = customLabel.OffsetX;
            var points = offset.ToPoints();
            annotation.offset = points.ToString() + ",";
            offset = customLabel.OffsetY;
            points = offset.ToPoints();
            annotation.offset += points.ToString();
            annotation.textStyle = StyleConverter.GetTextStyle(customLabel.Style);
            return annotation;
        }

        /// <summary>
        /// Each pointer produces exactly two options: a round pin first, then the needle. Callers
        /// append both in that order.
        /// </summary>
        private static List<ConditionOption> CreatePointer(IPointer pointer)
        {
            var options = new List<ConditionOption>();
            var pin = new ShapeOptions();
            pin.type = "Ellipse";
            pin.style = new StyleOption();
            pin.pointPath = "center";
            pin.position = AnnotationPosition.Center;
            // Height and width both come from NeedlePinWidth, so the pin is always a circle.
            pin.width = pointer.NeedlePinWidth.ToPoints();
            pin.height = pointer.NeedlePinWidth.ToPoints();
            // The pin and the needle use the background colour for both fill and stroke, so they
            // render as solid shapes with no contrasting outline.
            pin.style.fill = ChartUtility.CreateColorOption(pointer.Style.BackgroundColor);
            pin.style.stroke = ChartUtility.CreateColorOption(pointer.Style.BackgroundColor);
            pin.display = OverlayDisplay.Front;
            options.Add(pin);
            var needle = new RangeOptions();
            needle.type = "Needle";
            needle.style = new StyleOption();
            needle.display = OverlayDisplay.Front;
            needle.width = pointer.NeedleWidth.ToPoints();
            needle.start = "center";
            // The needle runs from the centre to "0,End". When End is null or renders as an empty
            // string it collapses to "0,0". For example, an End of 80 gives "0,80".
            needle.end = string.IsNullOrEmpty(pointer.End?.ToString()) ? "0,0" : $"0,{pointer.End.ToString()}";
            needle.style.fill = ChartUtility.CreateColorOption(pointer.Style.BackgroundColor);
            needle.style.stroke = ChartUtility.CreateColorOption(pointer.Style.BackgroundColor);
            options.Add(needle);
            return options;
        }

        /// <summary>
        /// Aggregate, detail level and display are all converted by enum name, so each definition
        /// value must have a same-named member in the options enums. An empty Field yields a null
        /// field list rather than an empty one.
        /// </summary>
        private static ConditionOption CreateReferenceLine(IOverlay overlay)
        {
            return new ReferenceLineOptions
            {
                style = CreateStyle(overlay),
                display = ((OverlayDisplay)Enum.Parse(typeof(OverlayDisplay), overlay.Display.ToString())),
                axis = overlay.Axis == GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition.AxisType.X ? AxisType.X : AxisType.Y,
                aggregate = ((ReferenceLineAggregate)Enum.Parse(typeof(ReferenceLineAggregate), overlay.AggregateType.ToString())),
                detailLevel = ((DetailLevel)Enum.Parse(typeof(DetailLevel), overlay.DetailLevel.ToString())),
                legendText = overlay.LegendLabel,
                field = string.IsNullOrEmpty(overlay.Field) ? null : new List<string> { GetFieldName(overlay) },
                value = overlay.Value
            };
        }

        /// <summary>
        /// Exact matches against the predefined tokens are lowercased, so "High" becomes "high".
        /// The match is case-sensitive, so "high" falls through to expression parsing. Any other
        /// value is parsed as an expression and replaced by its display name.
        /// </summary>
        private static string GetFieldName(IOverlay overlay)
        {
            return overlayPredefinedTokens.Contains(overlay.Field) ? overlay.Field.ToLower() : ExpressionInfo.FromString(overlay.Field)
                                                                                                  .GetDisplayName();
        }

        /// <summary>
        /// The forecast periods are built up front but attached only to the trendline kinds that
        /// accept a forecast (Fourier, polynomial, linear, exponential, power and logarithmic).
        /// </summary>
        private static ConditionOption CreateTrendline(IOverlay overlay)
        {
            Trendline trendline = new Trendline();
            var forecast = new PeriodOptions();
            forecast.backwardPeriod = overlay.BackwardForecastPeriod;
            forecast.forwardPeriod = overlay.ForwardForecastPeriod;
            // Moving-average kinds and the moving annual total take a period, Fourier and
            // polynomial take an order, and linear, exponential and polynomial take an intercept.
            // A type matching no case keeps the plain Trendline created above.
            switch (overlay.Type)
            {
                case GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition.OverlayType.MovingAverageTrendline:
                    trendline = new MovingAverageTrendline
                    {
                        period = overlay.Period
                    };
                    break;
                case GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition.OverlayType.CumulativeMovingAverageTrendline:
                    trendline = new CartesianTrendlineDefinition
                    {
                        period = overlay.Period
                    };
                    break;
                case GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition.OverlayType.ExponentialMovingAverageTrendline:
                    trendline = new MovingAverageSettings
                    {
                        period = overlay.Period
                    };
                    break;
                case GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition.OverlayType.WeightedMovingAverageTrendline:
                    trendline = new WeightedMovingAverageTrendline
                    {
                        period = overlay.Period
                    };
                    break;
                case GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition.OverlayType.MovingAnnualTotalTrendline:
                    trendline = new PeriodOption
                    {
                        period = overlay.Period
                    };
                    break;
                case GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition.OverlayType.FourierTrendline:
                    trendline = new FourierTrendline
                    {
                        order = overlay.Order,
                        forecast = forecast
                    };
                    break;
                case GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition.OverlayType.PolynomialTrendline:
                    trendline = new PolynomialTrendline
                    {
                        order = overlay.Order,
                        intercept = overlay.Intercept,
                        forecast = forecast
                    };
                    break;
                case GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition.OverlayType.LinearTrendline:
                    trendline = new TrendlineOption2
                    {
                        intercept = overlay.Intercept,
                        forecast = forecast
                    };
                    break;
                case GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition.OverlayType.ExponentialTrendline:
                    trendline = new TrendlineSettings
                    {
                        intercept = overlay.Intercept,
                        forecast = forecast
                    };
                    break;
                case GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition.OverlayType.PowerTrendline:
                    trendline = new PowerTrendline
                    {
                        forecast = forecast
                    };
                    break;
                case GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition.OverlayType.LogarithmicTrendline:
                    trendline = new TrendlineForecastOption { forecast = forecast };
                    break;
            }
            // The shared style, display, detail level and label are set after the switch, so they
            // apply to whichever trendline instance was chosen.
            trendline.style = CreateStyle(overlay);
            trendline.display = ((OverlayDisplay)Enum.Parse(typeof(OverlayDisplay), overlay.Display.ToString()));
            trendline.detailLevel = ((DetailLevel)Enum.Parse(typeof(DetailLevel), overlay.DetailLevel.ToString()));
            trendline.label = overlay.LegendLabel;
            // The field list is created only for a non-empty Field; otherwise it is left as the
            // instance's default.
            if (!string.IsNullOrEmpty(overlay.Field))
            {
                trendline.field = new List<string>();
                trendline.field.Add(GetFieldName(overlay));
            }
            return trendline;
        }

        /// <summary>
        /// The result order is fixed: overlays in definition order, then custom labels, then
        /// pointer pins and needles.
        /// </summary>
        public static List<ConditionOption> GetOverlayOptions(IPlotConfig plotConfig)
        {
            var options = new List<ConditionOption>();
            foreach (var overlay in plotConfig.Overlays)
            {
                switch (overlay.Type)
                {
                    case GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition.OverlayType.ReferenceLine:
                        {
                            // A reference line is skipped only when Field is null. An empty Field
                            // still adds the line, and CreateReferenceLine then leaves its field
                            // list null.
                            if (overlay.Field != null)
                            {
                                options.Add(CreateReferenceLine(overlay));
                            }
                            continue;
                        }
                    case GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition.OverlayType.ReferenceBand:
                        {
                            options.Add(CreateReferenceBand(overlay));
                            continue;
                        }
                    // Every overlay type other than reference lines and bands is treated as a
                    // trendline and is dropped when it has no Field.
                    default:
                        {
                            if (overlay.Field == null)
                            {
                                continue;
                            }
                            options.Add(CreateTrendline(overlay));
                            continue;
                        }
                }
            }
            foreach (var customLabel in plotConfig.CustomLabels)
            {
                options.Add(CreateCustomLabel(customLabel));
            }
            foreach (var pointer in plotConfig.Pointers)
            {
                options.AddRange(CreatePointer(pointer));
            }
            return options;
        }

        /// <summary>
        /// Bands, reference lines and trendlines share this style mapping: background colour
        /// becomes fill and default border colour becomes stroke. The stroke width uses
        /// GetStrokeWidthOption, not the GetStrokeWidth call used for legend icons.
        /// </summary>
        private static StyleOption CreateStyle(IOverlay overlay)
        {
            return new StyleOption
            {
                fill = ChartUtility.CreateColorOption(overlay.Style.BackgroundColor),
                stroke = ChartUtility.CreateColorOption(overlay.Style.DefaultBorderColor),
                strokeWidth = StyleConverter.GetStrokeWidthOption(overlay.Style),
                strokeDasharray = StyleConverter.GetDashArray(overlay.Style)
            };
        }

        /// <summary>
        /// Field names that GetFieldName passes through lowercased instead of parsing them as
        /// expressions. The comparison is case-sensitive.
        /// </summary>
        static string[] overlayPredefinedTokens = new string[] { "High", "Low", "Open", "Close", "Upper", "Lower" };
    }
}
