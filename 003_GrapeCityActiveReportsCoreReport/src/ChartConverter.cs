/*
 * Translates a classic page-report chart into a dynamic visualization chart. Convert copies the
 * shared report-item properties, palette, dataset parameters and filters, then builds the header
 * and one plot per classic series. Bar widths, the plot area with its axes and the legend settings
 * are filled in after that. The order matters: SetBarWidth, the plot area builder and the legend
 * copy all walk result.Plots. The plot area builder also relies on the plot-name to
 * value-axis-name pairs gathered while the plots were created. The other private helpers map
 * single classic settings (axis position, scale, tick marks, plot config) to their dynamic
 * visualization counterparts.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    using System;
	using System.Collections.Generic;
    using System.Linq;
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using GrapeCity.ActiveReports.Rdl.Tools;
    using PageReportModel = PageReportModel;
    using DynamicVisualization = Definition;
	using GrapeCity.Enterprise.Data.Expressions;

    /// <summary>
    /// Converts a classic <see cref="PageReportModel.Chart" /> to a <see cref="Definition.Chart" />.
    /// </summary>
	internal class ChartConverter
	{
        /// <summary>
        /// Builds the whole dynamic visualization chart in one pass and returns it. The classic
        /// chart itself is only read.
        /// </summary>
        public static Definition.Chart Convert( PageReportModel.Chart _chartGdiElement )
        {
            // A null classic chart gives a null result, so callers must expect null back.
            if (_chartGdiElement == null)
            {
                return null;
            }

            // Create a new Chart.
            Definition.Chart result = new Definition.Chart
            {
                // Copy common properties.
                Action = _chartGdiElement.Action,
                AccessibleDescription = _chartGdiElement.AccessibleDescription,
                Bookmark = _chartGdiElement.Bookmark,
                Custom = _chartGdiElement.Custom,
                DataElementName = _chartGdiElement.DataElementName,
                DataElementOutput = _chartGdiElement.DataElementOutput,
                DataSetName = _chartGdiElement.DataSetName,
                FixedHeight = _chartGdiElement.FixedHeight,
                FixedWidth = _chartGdiElement.FixedWidth,
                Height = _chartGdiElement.Height,
                KeepTogether = _chartGdiElement.KeepTogether,
                Label = _chartGdiElement.Label,
                LayerName = _chartGdiElement.LayerName,
                Left = _chartGdiElement.Left,
                LinkToChild = _chartGdiElement.LinkToChild,
                Name = _chartGdiElement.Name,
                NewPage = _chartGdiElement.NewPage,
                NewSection = _chartGdiElement.NewSection,
                NoRows = _chartGdiElement.NoRows,
                OverflowName = _chartGdiElement.OverflowName,
                PageBreakAtEnd = _chartGdiElement.PageBreakAtEnd,
                PageBreakAtStart = _chartGdiElement.PageBreakAtStart,
                PageName = _chartGdiElement.PageName,
                Style = _chartGdiElement.Style,
                ToolTip = _chartGdiElement.ToolTip,
                Top = _chartGdiElement.Top,
                Visibility = _chartGdiElement.Visibility,
                Width = _chartGdiElement.Width,
                ZIndex = _chartGdiElement.ZIndex,
            };

            // Check for a CustomPalette.
			if (_chartGdiElement.Palette == PageReportModel.ChartPalette.Custom)
			{	
				// The custom palette colors are copied only when the classic palette is Custom;
				// for any other classic palette the result keeps its own default palette.
				result.Palette = DynamicVisualization.ChartPalette.Custom;
				result.CustomPalette.AddRange(_chartGdiElement.ChartCustomPaletteColors);
			}

			// Copy the Dataset Parameters.
            result.DataSetParameters.AddRange(_chartGdiElement.DataSetParameters);

            // Copy the DataFilters.
            result.Filters.AddRange(_chartGdiElement.Filters);

            // Convert results/children ChartHeader, ChartNoData and ChartSeries.
            result.Header = GetDynamicVisualizationHeaderFooter( result, _chartGdiElement );
            // Each entry pairs a created plot's name with the ValueAxisName of the series it came
            // from. GetDynamicVisualizationPlotArea later uses these pairs to attach each plot to
            // the right value axis.
            List<Tuple<string, string>> list = new List<Tuple<string, string>>();

            foreach (PageReportModel.ChartSeries series in _chartGdiElement.ChartData)
            {
                // list.Count is read before the new pair is added, so it equals the zero-based
                // series index. With three series the plots are named Plot0, Plot1 and Plot2.
                DynamicVisualization.Plot plot = GetDynamicVisualizationPlot( _chartGdiElement, series, list.Count );
                result.Plots.Add( plot );
                list.Add( Tuple.Create( plot.Name, series.ValueAxisName ) );
            }

            // Must run after every plot has been added, because it changes the Bar settings of the
            // plots already in result.Plots.
            SetBarWidth(result, _chartGdiElement);
            // Runs after the loop so the list holds every plot/axis pair; the category axis gets
            // all plots and each value axis only its own.
            result.PlotArea = GetDynamicVisualizationPlotArea( result, _chartGdiElement, list );

            // The single classic legend is applied to the color, shape and size legend series of
            // every plot, so all plots show the same legend layout, position, visibility and
            // styles.
            foreach (DynamicVisualization.Plot plot in result.Plots)
            {
                // Copy global legend properties.
                CopyProperties( plot.ColorSeries, _chartGdiElement.Legend );
                CopyProperties( plot.ShapeSeries, _chartGdiElement.Legend );
                CopyProperties( plot.SizeSeries, _chartGdiElement.Legend );
            }

            return result;
		}

        /// <summary>
        /// Converts a <see cref="PageReportModel.ChartTitle"/> to a <see cref="DynamicVisualization.HeaderFooter"/>.
        /// </summary>
        private static DynamicVisualization.HeaderFooter GetDynamicVisualizationHeaderFooter( DynamicVisualization.Chart result, PageReportModel.Chart chart )
        {
            // The header object already on the new chart is filled in place and then returned, so
            // assigning it back to result.Header in Convert leaves the same instance there.
            DynamicVisualization.HeaderFooter dvHeaderFooter = result.Header;

            // Copy properties.
            dvHeaderFooter.Title = chart.Title.Caption;
            dvHeaderFooter.Style = chart.Title.Style;
            // The title position is looked up in a mapping table, so a position with no entry in
            // ChartMappings.TitlePositionToPadding would make the lookup fail.
            dvHeaderFooter.HAlign = ChartMappings.TitlePositionToPadding[chart.Title.Position];

            // Copy style.
            TextStyleHelper.CopyTextStyle(dvHeaderFooter.Style, chart.Title.Style);

            return dvHeaderFooter;
        }

        /// <summary>
        /// Overrides plots' BarWidth if the chart type specifies it.
        /// </summary>
        /// <param name="result">Chart to be filled with plots.</param>
        /// <param name="chart">GDI-like chart.</param>
        private static void SetBarWidth(DynamicVisualization.Chart result, PageReportModel.Chart chart)
        {
            // The chart type is the same for every plot, so each plot gets the same bar settings.
            foreach (var plot in result.Plots)
            {
                // Pie and Doughnut fill the full slot width. FunnelColumn and Pyramid set fixed
                // funnel proportions. Every other type takes its width from PointWidth.
                switch (chart.Type)
                {
                    case PageReportModel.ChartType.Pie:
                        plot.Config.Bar.Width = 1;
                        break;
                    case PageReportModel.ChartType.Doughnut:
                        plot.Config.Bar.Width = 1;
                        break;
                    case PageReportModel.ChartType.FunnelColumn:
                        plot.Config.Bar.BottomWidth = 0.9;
                        plot.Config.Bar.NeckHeight = 0;
                        plot.Config.Bar.Overlap = 0;
                        plot.Config.Bar.TopWidth = 0;
                        plot.Config.Bar.Width = 0;
                        break;
                    case PageReportModel.ChartType.Pyramid:
                        plot.Config.Bar.BottomWidth = 0.3;
                        plot.Config.Bar.NeckHeight = 0;
                        plot.Config.Bar.Overlap = 0;
                        plot.Config.Bar.TopWidth = 0.9;
                        plot.Config.Bar.Width = 0.9;
                        break;
                    default:
                        // A missing or non-positive PointWidth leaves the plot's bar width at its
                        // default.
                        if (chart.PointWidth != null
                        && chart.PointWidth > 0)
                        {
                            // PointWidth is a percentage turned into a fraction and capped at 1.
                            // For example, 80 gives 0.8 and 150 gives 1.0. The same value is used
                            // for both Width and BottomWidth.
                            var width = Math.Min(chart.PointWidth.Value / 100.0, 1.0);
                            plot.Config.Bar.Width = width;
                            plot.Config.Bar.BottomWidth = width;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Converts a <see cref="PageReportModel.ChartSeries" /> to <see cref="DynamicVisualization.Plot" />.
        /// </summary>
        /// <param name="chart">The chart (chart).</param>
        /// <param name="series">The series (series).</param>
        /// <param name="plotNum">The plot number (plotNum).</param>
        /// <returns>A DynamicVisualization.Plot.</returns>
        private static DynamicVisualization.Plot GetDynamicVisualizationPlot( 
            PageReportModel.Chart chart, PageReportModel.ChartSeries series, int plotNum )
        {
            // When ChartQueries.UsesSeriesType is true, each series keeps its own type and
            // subtype. Otherwise every plot takes the chart type with a Plain subtype. The pair is
            // then mapped to a single dynamic visualization plot type.
            PageReportModel.ChartType type = ChartQueries.UsesSeriesType( chart ) ? series.Type : chart.Type;
            PageReportModel.ChartSubtype subType = ChartQueries.UsesSeriesType( chart ) ? series.Subtype : PageReportModel.ChartSubtype.Plain;
            DynamicVisualization.PlotType dvPlotType = ChartMappings.ChartTypeAndSubtypeToDVPlotType( type, subType );

            // Create a Plot.
            DynamicVisualization.Plot plot = new DynamicVisualization.Plot
            {
                Config = GetDynamicVisualizationPlotConfig( chart ),
                Name = $"Plot{plotNum}",
                Type = dvPlotType
            };

            // Create a series.
            DynamicVisualization.DataSeries dataSeries = new DynamicVisualization.DataSeries();

            // Copy only the desired properties from series.
            if (series.DataPoints.Count > 0)
            {
                // Only the first data point is read. Its action, output settings, style, label,
                // marker, tooltip and values stand for the whole series.
                dataSeries.Action = series.DataPoints[0].Action;
                dataSeries.DataElementName = series.DataPoints[0].DataElementName;
                dataSeries.DataElementOutput = series.DataPoints[0].DataElementOutput;
                dataSeries.Style = series.DataPoints[0].Style;

                // Style.BorderStyle is not showing if not set default border.style == 'Solid';
                var defaultStyle = new PageReportModel.Style();
                var defaultBorder = defaultStyle.Border;       

                // Line and Scatter series whose border style still matches a fresh Style's default
                // border style get an explicit "Solid" border style.
                if (type == PageReportModel.ChartType.Line
                    || type == PageReportModel.ChartType.Scatter)
                {
                    if (dataSeries.Style.Border.Style == defaultBorder.Style)
                    {
                        dataSeries.Style.BorderStyle.Default = "Solid";
                    }
				}
                // A connecting line (1pt, black) is always attached to a present label. Its style
                // is "Solid" for Pie and Doughnut and "None" for other types, so the connector is
                // drawn only for those two.
                if (series.DataPoints[0].DataLabel != null)
                {
                    DynamicVisualization.DataLabel label = dataSeries.Label;
                    DynamicVisualization.Line line = new DynamicVisualization.Line();
                    line.Style = type == PageReportModel.ChartType.Pie ||
                                 type == PageReportModel.ChartType.Doughnut
                        ? ExpressionInfo.FromString("Solid")
                        : ExpressionInfo.FromString("None");
                    line.Width = ExpressionInfo.FromString("1pt");
                    line.Color = ExpressionInfo.FromString("Black");
                    label.ConnectingLineStyle = line;

                    // The classic label position is mapped through a table, so any position
                    // missing from ClassicLabelPositionToDvLabelPosition makes the lookup fail.
                    dataSeries.Label.TextPosition =
                        ChartMappings.ClassicLabelPositionToDvLabelPosition[
                            series.DataPoints[0].DataLabel.Position];
                    // A label marked not visible keeps its position and connector but gets an
                    // empty value, so no text is shown.
                    dataSeries.Label.Value = series.DataPoints[0].DataLabel.Visible
                        ? series.DataPoints[0].DataLabel.Value
                        : ExpressionInfo.EmptyString;
                }

                if (series.DataPoints[0].Marker != null)
                {
                    dataSeries.Marker.Visible = true;
                    dataSeries.Marker.Shape = ChartMappings.MarkerTypeToDVSymbolType[series.DataPoints[0].Marker.Type];
                    // The marker size is converted to twips and truncated to an int. Its shape
                    // comes from a lookup on the classic marker type.
                    dataSeries.Marker.Size = (int) series.DataPoints[0].Marker.Size.ToTwips();
                    dataSeries.Marker.Style = series.DataPoints[0].Marker.Style;
                }

                // An empty classic tooltip leaves the series tooltip value unchanged.
                if (series.DataPoints[0].ToolTip != ExpressionInfo.EmptyString)
                {
                    dataSeries.ToolTip.Value = series.DataPoints[0].ToolTip;
                }

                foreach (PageReportModel.DataValue value in series.DataPoints[0].DataValues)
                {
                    dataSeries.Values.Add( new DynamicVisualization.DataValue
                        {
                            Caption = value.Name,
                            Value = value.Value
                        } );
                }

                if (dataSeries.Values.Count > 0)
                {
                    // The series is named after the display text of its first value expression. If
                    // the first data point has no values, Name is left unset.
                    dataSeries.Name = DvOptionBuilder.GetDisplayText(dataSeries.Values[0].Value, true);
                }
            }
            else
            {
                // A series with no data points still yields a plot, with one data series named
                // "Series0".
                dataSeries.Name = "Series0";
            }

            plot.DataSeries.Add( dataSeries );

            // Category groupings are copied only for plot types other than Pie, RadarBar and
            // RadarColumn, and only when the classic chart defines some.
            if (IsCategorical( plot.Type ) && chart.CategoryGroupings.Count > 0)
            {
                foreach (PageReportModel.CategoryGrouping categoryGrouping in chart.CategoryGroupings)
                {
                    DynamicVisualization.CategoryGrouping cg = new DynamicVisualization.CategoryGrouping();
                    cg.Grouping = categoryGrouping.DynamicCategories.Grouping;
                    // The name falls back in three steps: the grouping's own name, then the
                    // display text of its first group expression, then a numbered default. The
                    // number is the count of groupings already added, so the first unnamed one
                    // without expressions becomes CategotyGrouping0.
                    cg.Grouping.Name = !string.IsNullOrEmpty(cg.Grouping.Name)
                        ? cg.Grouping.Name
                        : (cg.Grouping.GroupExpressions?.FirstOrDefault() is ExpressionInfo categoryExpression
                            ? DvOptionBuilder.GetDisplayText(categoryExpression, true)
                            : null)
                        ?? $"CategotyGrouping{plot.CategoryGroupings.Count}";
                    cg.Sorting.AddRange( categoryGrouping.DynamicCategories.Sorting );
                    cg.StaticGroups.AddRange( categoryGrouping.StaticCategories );
                    plot.CategoryGroupings.Add( cg );
                }
            }

            // Series groupings are skipped for RadarBubble, RadarScatter and RadarLine plot types.
            if (RequiresSeriesGrouping( plot.Type ) && chart.SeriesGroupings.Count > 0)
            {
                // If the Chart is a Radar Type, sets the Multiple Series field to the first SeriesGrouping with values.
                if (ChartQueries.IsRadarChartType(chart))
                {
                    // For radar charts, only the first grouping with at least one group expression
                    // is used. Null DynamicSeries, Grouping or GroupExpressions make a grouping be
                    // skipped, and if none qualifies, no series grouping is added.
                    PageReportModel.SeriesGrouping seriesGrouping = chart.SeriesGroupings
                        .FirstOrDefault(x => x.DynamicSeries
                        ?.Grouping
                        ?.GroupExpressions
                        ?.Count > 0);

                    if (seriesGrouping != null)
                    {
                        DynamicVisualization.SeriesGrouping sg = new DynamicVisualization.SeriesGrouping();
                        sg.Grouping = seriesGrouping.DynamicSeries.Grouping;
                        // Same name fallback as for categories, but at most one grouping is added
                        // here, so the numbered default is always SeriesGrouping0.
                        sg.Grouping.Name = !string.IsNullOrEmpty(sg.Grouping.Name)
                            ? sg.Grouping.Name
                            : (sg.Grouping.GroupExpressions?.FirstOrDefault() is ExpressionInfo radarExpression
                                ? DvOptionBuilder.GetDisplayText(radarExpression, true)
                                : null)
                            ?? "SeriesGrouping0";
                        sg.Sorting.AddRange( seriesGrouping.DynamicSeries.Sorting );
                        sg.StaticGroups.AddRange( seriesGrouping.StaticSeries );
                        plot.SeriesGroupings.Add( sg );
                    }
                }
                else
                {
                    foreach (PageReportModel.SeriesGrouping seriesGrouping in chart.SeriesGroupings)
                    {
                        DynamicVisualization.SeriesGrouping sg = new DynamicVisualization.SeriesGrouping();
                        sg.Grouping = seriesGrouping.DynamicSeries.Grouping;
                        // Every classic series grouping is converted in order. Unnamed ones
                        // without expressions get SeriesGrouping0, SeriesGrouping1 and so on, by
                        // their position.
                        sg.Grouping.Name = !string.IsNullOrEmpty(sg.Grouping.Name)
                            ? sg.Grouping.Name
                            : (sg.Grouping.GroupExpressions?.FirstOrDefault() is ExpressionInfo seriesExpression
                                ? DvOptionBuilder.GetDisplayText(seriesExpression, true)
                                : null)
                            ?? $"SeriesGrouping{plot.SeriesGroupings.Count}";
                        sg.Sorting.AddRange( seriesGrouping.DynamicSeries.Sorting );
                        sg.StaticGroups.AddRange( seriesGrouping.StaticSeries );
                        plot.SeriesGroupings.Add( sg );
                    }
                }
            }

            // For plot types that allow it, color is keyed on the first group expression of the
            // first series grouping. Without one, the color legend falls back to listing data
            // values.
            if (SupportMultiSeriesFields( plot.Type ) )
            {
                if (plot.SeriesGroupings.Any() && 
                    plot.SeriesGroupings[0].Grouping.GroupExpressions.Any())
                { 
                    plot.ColorSeries.Field = plot.SeriesGroupings[0].Grouping.GroupExpressions[0];
                }
                else
                {
                    // Reached also when a series grouping exists but has no group expressions.
                    plot.ColorSeries.Mode = DynamicVisualization.LegendMode.DataValues;
                }
            }

            // This checks the chart type, not the per-series type. A Bubble chart whose first data
            // point has two or more values sizes its bubbles by the second value. With fewer
            // values, SizeSeries.Field is left unset.
            if (chart.Type == PageReportModel.ChartType.Bubble)
            {
                if (series.DataPoints.Count > 0 &&
                    series.DataPoints[0].DataValues.Count >= 2)
                {
                    plot.SizeSeries.Field = series.DataPoints[0].DataValues[1].Value;
                }
            }

            return plot;
        }

        /// <summary>
        /// Gets a <see cref="DynamicVisualization.PlotArea"/> built from a <see cref="PageReportModel.Chart"/>
        /// </summary>
        /// <param name="result">Chart to be filled with axes.</param>
        /// <param name="chart">GDI-like chart.</param>
        /// <param name="plotNames">Names of plots corresponding to value axes.</param>
        private static DynamicVisualization.PlotArea GetDynamicVisualizationPlotArea(
            DynamicVisualization.Chart result, PageReportModel.Chart chart, List<Tuple<string, string>> plotNames)
        {
            // The category axis comes first in Axes, followed by the value axes in the order of
            // chart.ChartValueAxes.
            var area = new DynamicVisualization.PlotArea();

            //category axis
            var catAxis = GetDynamicVisualizationAxis(result, chart, chart.CategoryAxis.Axis, true);
            // Every plot is attached to the single category axis.
            catAxis.Plots.AddRange(plotNames.Select(x => x.Item1));
            area.Axes.Add(catAxis);

            //value axes
            for (var i = 0; i < chart.ChartValueAxes.Count(); ++i)
            {
                // A plot is attached to a value axis only when its series ValueAxisName equals
                // that axis's name. With Plot0 on "A" and Plot1 on "B", axis "A" lists only Plot0.
                // A plot whose name matches no axis ends up on no value axis.
                var corrPlots = plotNames.FindAll(x => x.Item2 == chart.ChartValueAxes[i].Axis.Name).Select(x => x.Item1);
                var valueAxis = GetDynamicVisualizationAxis(result, chart, chart.ChartValueAxes[i].Axis, false);
                valueAxis.Plots.AddRange(corrPlots);
                area.Axes.Add(valueAxis);
            }

            area.Style = chart.PlotArea.Style;
            // The plot area style is taken from the classic chart, but its background color is
            // always replaced with "Inherit".
            area.Style.BackgroundColor = "Inherit";
            return area;
        }

        /// <summary>
        /// Gets a dynamic visualization axis converted from GDI-like chart's one.
        /// </summary>
        /// <param name="chart">Chart to get category axis from.</param>
        /// <param name="axis">GDI-like chart axis to convert.</param>
        /// <returns>Converted axis.</returns>
        private static DynamicVisualization.Axis GetDynamicVisualizationAxis(
            DynamicVisualization.Chart result, PageReportModel.Chart chart, PageReportModel.Axis axis, bool IsCategoryAxis)
        {
            // An "inherit"-like or empty format becomes empty. On the value axis of a percentage
            // chart, an empty format then turns into "p0".
            var format = RemoveInheritToSetDefaultValue(axis.Style.Format);
            var dvFormat = ChartQueries.IsPercentageAxis(chart) && !IsCategoryAxis && 
                format.IsEmptyString ? 
                ExpressionInfo.FromString("p0") : format;
            // LabelAngle uses Style.Angle when it parses as an integer; otherwise it maps the
            // label text orientation. Position is None for radar charts. Otherwise the category
            // axis position depends on whether the first value axis is reversed, which needs at
            // least one value axis. A value axis position depends on category axis reversal and
            // its own Location.
            var dvAxis = new DynamicVisualization.Axis()
            {
                Type = IsCategoryAxis ? 
                    DynamicVisualization.AxisType.X : 
                    DynamicVisualization.AxisType.Y,
                AxisLine = axis.Visible,
                Format = dvFormat,
                LabelStyle = new PageReportModel.Style(),
                Labels = axis.Visible,
                LabelAngle = Int32.TryParse( axis.Style.Angle, out int res ) ? res : ChartMappings.LabelTextOrientationToAngle[axis.LabelsTextOrientation],
                MajorGrid = axis.MajorGridLines.ShowGridLines,
                MajorGridStyle = axis.MajorGridLines.Style,
                MajorTickSize = RemoveInheritToSetDefaultValue(axis.MajorGridLines.Style.Border.Width),
                MajorTickStyle = axis.MajorGridLines.Style,
                MajorUnit = axis.MajorInterval,
                Max = axis.Max,
                MinorGrid = axis.MinorGridLines.ShowGridLines,
                MinorGridStyle = axis.MinorGridLines.Style,
                MinorTickSize = RemoveInheritToSetDefaultValue(axis.MinorGridLines.Style.Border.Width),
                MinorTickStyle = axis.MinorGridLines.Style,
                MinorUnit = axis.MinorInterval,                                
                Min = axis.Min,
				Origin = axis.CrossAt,
                Reversed = axis.Reverse,
                Position = ChartQueries.IsRadarChartType(chart)
					// force invisible
					? DynamicVisualization.AxisPosition.None
					: (IsCategoryAxis ?
						GetDvAxisPosition(chart.ChartValueAxes[0].Axis.Reverse) :
						GetDvAxisPosition(chart.CategoryAxis.Axis.Reverse, axis.Location)),
                Title = axis.Title.Caption,
                TitleStyle = axis.Title.Style,
			};
			dvAxis.LineStyle.Border = axis.Style.Border;

            // Tick marks are mapped by enum member name. A classic value with no same-named
            // TickMark member leaves the axis default in place.
            if (Enum.TryParse( axis.MajorTickMarks.ToString(), out DynamicVisualization.TickMark majorTicks ))
            {
                dvAxis.MajorTicks = majorTicks;
            }

            if (Enum.TryParse( axis.MinorTickMarks.ToString(), out DynamicVisualization.TickMark minorTicks ))
            {
                dvAxis.MinorTicks = minorTicks;
            }
            
            // Scale is chosen in this order: logarithmic if LogScale is set, then ordinal for a
            // non-scalar category axis, then percentage for a value axis on a percentage chart. If
            // none applies, Scale keeps its default.
            if (axis.LogScale)
            {
                dvAxis.Scale = DynamicVisualization.ValueScaleType.Logarithmic;
            }
            else if (!axis.Scalar && IsCategoryAxis)
            {
                dvAxis.Scale = DynamicVisualization.ValueScaleType.Ordinal;
            }
            else if (!IsCategoryAxis && ChartQueries.IsPercentageAxis(chart))
            {
                dvAxis.Scale = DynamicVisualization.ValueScaleType.Percentage;
            }

            TextStyleHelper.CopyTextStyle(dvAxis.LabelStyle, axis.Style);

            return dvAxis;
        }

        /// <summary>
        /// If the ExpressionInfo string is "Inherit", "Inherited" or "String.Empty" returns <see cref="ExpressionInfo.EmptyString"/>.
        /// </summary>
        /// <param name="expressionInfo">ExpressionInfo to checkout.</param>
        /// <returns>Trimmed ExpressionInfo.</returns>
        private static ExpressionInfo RemoveInheritToSetDefaultValue(ExpressionInfo expressionInfo)
        {
            // Null, empty, "inherit" and "inherited" (case-insensitive) all map to the empty
            // expression. For example, "Inherit" becomes empty, while "1pt" is returned unchanged.
            return string.IsNullOrEmpty(expressionInfo)
                   || string.Equals(expressionInfo, "inherit", StringComparison.OrdinalIgnoreCase)
                   || string.Equals(expressionInfo, "inherited", StringComparison.OrdinalIgnoreCase)
                ? ExpressionInfo.EmptyString
                : expressionInfo;
        }

        /// <summary>
        /// Used for the category axis: it is placed Far when the value axis is reversed and Near
        /// otherwise.
        /// </summary>
        private static DynamicVisualization.AxisPosition GetDvAxisPosition(bool isReversed)
        {
            return isReversed ? DynamicVisualization.AxisPosition.Far : 
                DynamicVisualization.AxisPosition.Near;
        }

        /// <summary>
        /// Used for value axes. When not reversed, Location Min maps to Near and anything else maps
        /// to Far. Reversal swaps the two, so a reversed axis at Min goes Far.
        /// </summary>
        private static DynamicVisualization.AxisPosition GetDvAxisPosition(bool isReversed, PageReportModel.Axis.AxisLocation axisLocation)
        {
            if (isReversed)
            {
                return axisLocation == PageReportModel.Axis.AxisLocation.Min ? 
                   DynamicVisualization.AxisPosition.Far : 
                   DynamicVisualization.AxisPosition.Near;
            }
            else
            {
                return axisLocation == PageReportModel.Axis.AxisLocation.Min ? 
                    DynamicVisualization.AxisPosition.Near : 
                    DynamicVisualization.AxisPosition.Far;
            }
        }

		/// <summary>
		/// Both lookups go through ChartMappings tables, so a layout or position missing from them
		/// makes the lookup fail. Legend text and title styles are both taken from the one classic
		/// legend style.
		/// </summary>
		private static void CopyProperties(DynamicVisualization.LegendSeries dvLeg, PageReportModel.Legend gdiLeg)
		{
            var dvOrientation = ChartMappings.ClassicLegendLayoutToDvOrientation[gdiLeg.Layout];
            var dvPosition = ChartMappings.LegendPositionToDvPosition[gdiLeg.Position];

            dvLeg.Style = gdiLeg.Style;
			dvLeg.Orientation = dvOrientation;
			dvLeg.Position = dvPosition;
			// The classic flag is the opposite of the dynamic one: a visible classic legend gives
			// Hidden = false.
			dvLeg.Hidden = !gdiLeg.Visible;

            TextStyleHelper.CopyTextStyle(dvLeg.TextStyle, gdiLeg.Style);
            TextStyleHelper.CopyTextStyle(dvLeg.TitleStyle, gdiLeg.Style);
		}

		/// <summary>
		/// Returns false only for Pie, RadarBar and RadarColumn. Every other plot type counts as
		/// categorical and can take category groupings.
		/// </summary>
		private static bool IsCategorical(DynamicVisualization.PlotType plotType)
		{
            return plotType != DynamicVisualization.PlotType.Pie
                && plotType != DynamicVisualization.PlotType.RadarBar
                && plotType != DynamicVisualization.PlotType.RadarColumn
                ? true
                : false;
		}

		/// <summary>
		/// The three radar point types return false, so their plots get neither a color series
		/// field nor DataValues legend mode.
		/// </summary>
		private static bool SupportMultiSeriesFields(DynamicVisualization.PlotType plotType)
		{
			switch (plotType)
			{
				case DynamicVisualization.PlotType.RadarBubble:
				case DynamicVisualization.PlotType.RadarScatter:
				case DynamicVisualization.PlotType.RadarLine:
                    return false;
                default:
                    return true;
			}
        }

        /// <summary>
        /// Matches SupportMultiSeriesFields: the same three radar point types skip series
        /// groupings.
        /// </summary>
        private static bool RequiresSeriesGrouping(DynamicVisualization.PlotType plotType)
        {
            switch (plotType)
            {
                case DynamicVisualization.PlotType.RadarBubble:
                case DynamicVisualization.PlotType.RadarScatter:
                case DynamicVisualization.PlotType.RadarLine:
                    return false;
                default:
                    return true;
            }
        }

        /// <summary>
        /// Returns true only for Pie, the listed radar types and the two polar bar types; every
        /// other type gives false.
        /// </summary>
        private static bool SupportToolTip(DynamicVisualization.PlotType plotType)
        {
            if (plotType == DynamicVisualization.PlotType.Pie
                || plotType == DynamicVisualization.PlotType.RadarArea
                || plotType == DynamicVisualization.PlotType.RadarBubble
                || plotType == DynamicVisualization.PlotType.RadarLine
                || plotType == DynamicVisualization.PlotType.RadarScatter
                || plotType == DynamicVisualization.PlotType.PolarBar
                || plotType == DynamicVisualization.PlotType.PolarColumn)
            {
                return true;
            }

            return false;
        }

		/// <summary>
		/// Offset 0.2 applies only to Stacked100 charts and InnerRadius 0.5 only to Doughnut; both
		/// read the chart-level type and subtype, not the per-series ones. BarLines is on when the
		/// series line border style is neither "Inherit" nor "None". Every plot of a chart gets an
		/// identical config.
		/// </summary>
		private static DynamicVisualization.PlotConfig GetDynamicVisualizationPlotConfig(PageReportModel.Chart chart)
		{
			return new DynamicVisualization.PlotConfig
            {
				ClippingMode = DynamicVisualization.ClippingMode.Clip,
				Offset = chart.Subtype == PageReportModel.ChartSubtype.Stacked100
					? 0.2
					: 0,
				InnerRadius = chart.Type == PageReportModel.ChartType.Doughnut
					? 0.5
					: 0,
                AxisMode = ChartQueries.IsPolarChartType(chart) ?
                    DynamicVisualization.AxisMode.Polar :
                    DynamicVisualization.AxisMode.Cartesian,
				ShowNulls = DynamicVisualization.ShowNulls.Gaps,
				StartAngle = 0,
				SwapAxes = ChartQueries.IsRotated(chart),
				Sweep = 360,
                BarLines = chart.PlotArea.SeriesLineStyle.BorderStyle.Default != "Inherit"
                           && chart.PlotArea.SeriesLineStyle.BorderStyle.Default != "None"
                           ? true
                           : false
            };
		}
    }
}
