/*
 * Converts a report chart item into a DataVisualization ChartOptions3 object holding a config
 * (palette, header, footer, plot areas), one plot option per chart plot and one named dataset per
 * plot. CreateDvOption drives the work: it builds each plot's value, category, detail, text,
 * tooltip, size, shape and colour encodings from the plot definition. It then pulls row data from
 * ChartSeriesBuilder and links each plot to its dataset by position. A post-pass patches the
 * result in a fixed order: a stub value for an empty Gauge, axis plot lists and scale-policy
 * plugins, and unpivot transforms. Field names in the encodings all come from the same caption and
 * display-text helpers, which escape separator characters.
 */
using GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition;
using GrapeCity.ActiveReports.Core.ReportItems.Chart.RenderComponent;
using GrapeCity.ActiveReports.Core.ReportItems.Chart.Rendering;
using GrapeCity.ActiveReports.Core.Rendering;
using GrapeCity.Enterprise.Data.Expressions;
using GrapeCity.Enterprise.Data.Expressions.Evaluation;
using GrapeCity.DataVisualization.Options;
using GrapeCity.ActiveReports.Extensibility.Rendering.Components;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Group = GrapeCity.DataVisualization.Options.Group;
using AxisType = GrapeCity.DataVisualization.Options.AxisType;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal static class DvOptionBuilder
    {
        /// <summary>
        /// Maps each report plot type to the DV plot type string; a type missing from this map
        /// makes CreateDvOption throw at the lookup. Every value is also a PlotType member name,
        /// which AddScalePolicyToSpecailPlot relies on when it parses the string back.
        /// </summary>
        private static readonly Dictionary<PlotType, string> PlotTypeMap = new Dictionary<PlotType, string>
        {
            { PlotType.Column , "Bar"},
            { PlotType.Bar, "Bar"},
            { PlotType.Line, "Line" },
            { PlotType.Pie, "Bar"},
            { PlotType.Area , "Area"},
            { PlotType.Pyramid , "Bar"},
            { PlotType.Funnel , "Bar" },
            { PlotType.Scatter, "Scatter"},
            { PlotType.Bubble , "Scatter"},
            { PlotType.Gantt  , "Bar"},
            { PlotType.Candlestick, "Candlestick"},
            { PlotType.HighLowClose , "HighLowOpenClose"},
            { PlotType.HighLowOpenClose , "HighLowOpenClose"},
            { PlotType.PolarColumn , "Bar"},
            { PlotType.PolarBar,"Bar"},
            { PlotType.RadarArea  , "Area" },
            { PlotType.RadarBubble , "Scatter"},
            { PlotType.RadarScatter , "Scatter" },
            { PlotType.RadarLine    , "Line" },
            { PlotType.RangeArea    , "Area" },
            { PlotType.RangeBar     , "Bar" },
            { PlotType.RangeColumn  , "Bar" },
            { PlotType.Gauge        , "Bar" }
        };

        /// <summary>
        /// 根据Chart报表项创建DV的option
        /// </summary>
        public static ChartOptions3 CreateDvOption(IChart chart)
        {
            // Palette, header, footer and plot areas are built first, because the custom-palette
            // step below may insert into this palette.
            ChartOptions2 configOption = new ChartOptions2(null, null)
            {
                palette = PaletteOptions.GetPallete(chart),
                header = HeaderFooterBuilder.GetHeader(chart.Header),
                footer = HeaderFooterBuilder.GetFooter(chart.Footer),
                plotAreas = PlotAreaOptionsFactory.GetPlotAreaOptions(chart)
            };
            
            // Plots are added in the same order as chart.Plots, so index i here matches index i of
            // chart.Plots and of the data built later.
            var plots = new List<PlotOption2>();
            foreach (var p in chart.Plots)
            {
                ChartLayout plot = new ChartLayout(null, null)
                {
                    type = PlotTypeMap[p.Type],
                    name = p.Name.Trim(),

                    encodings = new PlotEncodings(null, null)
                    {
                        values = CreateValueField(chart, p.Definition.DataSeries, p),
                        category = CreateCategoryField(p.Definition.CategoryGroupings),
                        details = CreateDetailFields(p),
                        text = CreateTextField(p.Definition.DataSeries, p.Definition.CategoryGroupings),
                        tooltip = CreateTooltipField(p.Definition.DataSeries)
                    },
                    config = PlotConfigOptionsFactory.GetPlotConfigOptions(p)
                };
                // Rules are set after the object initializer because they go onto the config
                // object that the initializer has just created.
                plot.config.rules = RuleBuilder.CreateRules(chart, p, (IExpressionEvaluatorService)((IServiceProvider)chart).GetService(typeof(IExpressionEvaluatorService)));

                //处理size和shape
                string sizeName = GetLegendName(p.Definition.SizeSeries, plot.encodings.details?.FirstOrDefault()?.field);
                if (!string.IsNullOrEmpty(sizeName))
                {
                    SizeEncoding size = new SizeEncoding(null, null)
                    {
                        field = sizeName
                    };

                    plot.encodings.size = size;
                }

                string shapeName = GetLegendName(p.Definition.ShapeSeries, plot.encodings.details?.FirstOrDefault()?.field);
                if (!string.IsNullOrEmpty(shapeName))
                {
                    ShapeEncoding shape = new ShapeEncoding(null, null)
                    {
                        field = shapeName
                    };
                    plot.encodings.shape = shape;
                }

                string colorName = GetLegendName(p.Definition.ColorSeries, plot.encodings.details?.FirstOrDefault()?.field);
                // DataValues mode overrides any field name with the fixed name VALUESNAME, and a
                // Gauge does the same for any mode except None. With Gauge and Mode None,
                // colorName stays null and no colour encoding is set.
                colorName = (p.Definition.ColorSeries.Mode == LegendMode.DataValues) ? "VALUESNAME" : colorName;
                if (p.Type == PlotType.Gauge && p.Definition.ColorSeries.Mode != LegendMode.None)
                    colorName = "VALUESNAME";

                if (!string.IsNullOrEmpty(colorName))
                {
                    AggregateOptions colorField = new AggregateOptions(null, null)
                    {
                        field = colorName
                    };
                    plot.encodings.color = colorField;
                }
                plots.Add(plot);
            }

            List<List<string>> labelIds = new List<List<string>>();
            List<List<Dictionary<string, object>>> plotData = ChartSeriesBuilder.BuildDvData(chart.Plots, (IExpressionEvaluatorService)((IServiceProvider)chart).GetService(typeof(IExpressionEvaluatorService)), out labelIds);

            // 构建数据集
            List<IDataColumn> dataSets = new List<IDataColumn>();
            // A custom palette is adjusted only when every plot's label list is empty or exactly
            // one longer than the palette. For example, with 3 colours and labels [A,
            // StubLegendValueHidden, B, C], the count is 4 = 3+1 and the index is 1. An
            // empty-coloured entry goes in at 1, so colours 1 to 3 shift and stay aligned with A,
            // B and C.
            if ((chart.Palette == ChartPalette.Custom) && labelIds.All(i => i.Count == 0 || i.Count == configOption.palette.Count + 1))
            {
                int index = labelIds.First().IndexOf("StubLegendValueHidden");
                if (index != -1)
                    configOption.palette.Insert(index, new PaletteItem(null, null) { color = ChartUtility.CreateColorOption(string.Empty) });
            }

            // Datasets are named PlotIndex0, PlotIndex1, … and each plot at the same index points
            // to its dataset by that name. This relies on BuildDvData returning one list per plot
            // in plot order.
            for (int i = 0; i < plotData.Count; i++)
            {
                string plotDataName = "PlotIndex" + i;
                plots[i].data = plotDataName;

                DataSet data = new DataSet(null, null)
                {
                    name = plotDataName,
                    values = new List<object>(plotData[i])
                };
                dataSets.Add(data);
            }

            // Every dataset is told to read dates with the standard .NET "u" pattern (yyyy-MM-dd
            // HH:mm:ssZ).
            dataSets.ForEach(d => { d.dateFormats = new List<string>() { "u" }; });

            // 构建DvOption
            var res = new ChartOptions3(null, null)
            {
                config = configOption,
                plots = plots,
                data = dataSets
            };

            // The post-pass runs after data and plots are linked, because it both adds rows to
            // datasets and reassigns plot data names.
            FillQueryDataInfo(chart, res);

            return res;
        }

        /// <summary>
        /// The order matters. The Gauge stub goes in while values is still the original list. Axis
        /// lists are cleaned of unknown names before unassigned plots are appended to them. Unpivot
        /// runs last because it replaces each affected plot's values, details and data name.
        /// </summary>
        private static void FillQueryDataInfo(IChart chart, ChartOptions3 opt)
        {
            AddDataInfoToGaugePlot(chart, opt);
            AddScalePolicyToSpecailPlot(opt);
            FillAxXYPlots(opt);
            TransformUnpivotPlots(chart, opt);
        }

        /// <summary>
        /// Gauge类型的plot没有值字段时，添加默认的占位值
        /// </summary>
        private static void AddDataInfoToGaugePlot(IChart chart, ChartOptions3 opt)
        {
            // Only the first chart plot is checked, and chart.Plots must not be empty.
            // opt.plots[0] is the matching DV plot because plots were built in order.
            var plot = chart.Plots[0];
            if (plot.Type == PlotType.Gauge)
            {
                if (!(opt.plots[0].encodings.values.Count > 0))
                {
                    // For a chart named Chart1, the stub field is Chart1Plot0StubValue1 with value
                    // 0. An empty dataset gets one such row, and every existing row lacking the
                    // key gets it added.
                    opt.plots[0].encodings.values.Add(new DataField2(null, null) { field = ((IReportItem)chart).Name + "Plot0StubValue1" });
                    opt.data.ForEach(data =>
                    {
                        if (data.values.Count == 0)
                        {
                            data.values.Add(new Dictionary<string, object>(){
                            {((IReportItem)chart).Name + "Plot0StubValue1", 0}
                        });
                        }
                        else
                        {
                            data.values.ForEach(dictData =>
                            {
                                var dict = dictData as Dictionary<string, object>;
                                if (!dict.ContainsKey(((IReportItem)chart).Name + "Plot0StubValue1"))
                                    dict.Add(((IReportItem)chart).Name + "Plot0StubValue1", 0);
                            });
                        }
                    });
                }
            }
        }

        /// <summary>
        /// 当前支持的DV的plotAreas，只会有一个值（没有定义+支持的辅助X或者Y轴）
        /// </summary>
        private static void FillAxXYPlots(ChartOptions3 opt)
        {
            // Plot names not listed on any X axis are appended to the first X axis, and names not
            // listed on any Y axis to the first Y axis. A plot area with no axis of a kind skips
            // that step through the null-conditional.
            var plotnames = opt.plots.Select(p => p.name);
            var axisY = opt.config.plotAreas[0].Axes.Where(axis => axis.type == AxisType.Y);
            var axisX = opt.config.plotAreas[0].Axes.Where(axis => axis.type == AxisType.X);
            var yy = plotnames.Where(plotname => !axisX.Any(axis => axis.plots.Contains(plotname)));
            var xx = plotnames.Where(plotname => !axisY.Any(axis => axis.plots.Contains(plotname)));
            axisX.FirstOrDefault()?.plots.AddRange(yy);
            axisY.FirstOrDefault()?.plots.AddRange(xx);
        }

        /// <summary>
        /// 过滤Axis中的plot，并为含有Candlestick或HighLowOpenClose的Y轴设置ScalePolicy插件
        /// </summary>
        private static void AddScalePolicyToSpecailPlot(ChartOptions3 opt)
        {
            // Each axis first drops plot names that no DV plot has, so later steps only see
            // existing plots.
            var plotnames = opt.plots.Select(p => p.name);
            foreach (var axis in opt.config.plotAreas.SelectMany(axes => axes.Axes))
            {
                axis.plots = new List<string>(axis.plots.Where(nm => plotnames.Any(name => name == nm)));
                if (axis.type == AxisType.Y)
                {
                    // The DV type string is parsed back to PlotType. A HighLowClose plot was
                    // mapped to "HighLowOpenClose", so it parses as HighLowOpenClose and also gets
                    // the plugin.
                    IEnumerable<PlotType> types = opt.plots.Where(plot => axis.plots.Contains(plot.name)).Select(plot => (PlotType)System.Enum.Parse(typeof(PlotType), plot.type));
                    var plugins = axis.plugins;
                    // At most one YLinearScalePolicyV1 plugin is added per Y axis, and only when
                    // that axis carries a Candlestick or HighLowOpenClose plot. Otherwise an empty
                    // list is added, which changes nothing.
                    plugins.AddRange(
                                        types.Where(t => t == PlotType.Candlestick || t == PlotType.HighLowOpenClose).Any() ?
                                        new List<IPluginConfig>() { new PluginConfig(null, null) { type = "ScalePolicy", name = "YLinearScalePolicyV1" } } :
                                        new List<IPluginConfig>()
                    );
                }
            }
        }

        /// <summary>
        /// Rewrites each plot whose definition asks for a data transform so that it reads from an
        /// unpivoted copy of its data instead of separate value columns. transform is set to a new
        /// list on every call, even when no plot needs it.
        /// </summary>
        private static void TransformUnpivotPlots(IChart chart, ChartOptions3 dvOptions)
        {
            //需要进行unpiovt变化的plot
            var unpivotPlots = chart.Plots.Where(p => p.Definition.AppyDataTranform).ToList();
            // Names are compared after trimming because DV plot names were trimmed when created.
            var unpivotDvPlots = dvOptions.plots.Where(dvplot => unpivotPlots.Any(p => p.Name.Trim() == dvplot.name)).ToList();
            dvOptions.transform = new List<DataDefinition>();

            unpivotDvPlots.ForEach(dvplot =>
            {
                var values = dvplot.encodings.values.Select(v => ((DataField2)v).field).ToList();
                // The value columns are concatenated without a separator to name the unpivoted
                // value column; for example, Sales and Cost give SalesCost. Aggregate throws if
                // the plot has no value fields.
                var valueFieldsString = values.Aggregate((field1, field2) => field1 + field2);

                #region 构建unpviot transform
                // For a plot named P1, the transform writes dataset unpivotDataP1 and the plot now
                // reads it. Its category column name comes from ChartUtility.GetUnpivotName(P1).
                string returnDateName = "unpivotData" + dvplot.name;
                string categoryName = ChartUtility.GetUnpivotName(dvplot.name);
                dvplot.data = returnDateName;

                Unpivot2 t = new Unpivot2(null, null)
                {
                    type = TransformType.Unpivot,
                    category = new UnpivotFields(null, null) { fieldAs = categoryName, from = values },
                    valueFieldAs = valueFieldsString,
                    outputAs = returnDateName
                };
                // After unpivoting, the plot has a single value field, the merged column, and one
                // stacked detail on the category column, so the former value columns become
                // stacked segments.
                dvplot.encodings.values = new List<IFieldAggregate>() { new DataField2(null, null) { field = valueFieldsString } };
                dvplot.encodings.details = new List<IGroupSort>() { new DataGroupingOptions(null, null) { field = categoryName, group = Group.Stack } };
                // color is unset when no colour name was produced earlier. Colour stays off if it
                // was off or unset, and otherwise switches to the unpivot category.
                dvplot.encodings.color = new AggregateOptions(null, null) { field = string.IsNullOrEmpty(dvplot.encodings.color?.field) ? null : categoryName };
                // Text is appended to rather than replaced, keeping any point-label fields built
                // earlier. CreateTextField always returns a list, so text is not null here.
                dvplot.encodings.text.Add(new AggregateOption2(null, null) { field = valueFieldsString });

                dvOptions.transform.Add(t);
                #endregion
            });
        }

        /// <summary>
        /// Uses the caption when it is set, otherwise the value. A constant caption gives its
        /// display text. An expression caption is evaluated and falls back to its display text when
        /// the result is null or empty. A caption that is neither constant nor evaluable, because
        /// evaluator is null, falls through to the value text.
        /// </summary>
        internal static string GetCaptionOrValueText(this DataValue dv, IExpressionEvaluatorService evaluator, bool toEscape = true, bool standardEvaluate = false)
        {
            if (!dv.Caption.IsNullOrEmpty())
            {
                if (dv.Caption.IsConstant)
                    return dv.Caption.GetDisplayText(toEscape).Trim();

                if (evaluator != null)
                {
                    var caption = EvaluateCaption((string)dv.Caption, evaluator);
                    // 试图获取字段的新表达式，获取到就返回
                    if (!string.IsNullOrEmpty(caption))
                        return caption.Trim();
                    else
                        return dv.Caption.GetDisplayText(toEscape).Trim();
                }
            }

            return dv.Value.GetDisplayText(toEscape).Trim();
        }

        public static string EvaluateCaption(string expr, IExpressionEvaluatorService evaluator)
        {
            // Non-expression text is evaluated as a constant, so captions that are plain literals
            // still give a string.
            var exprinfo = ExpressionInfo.FromString(expr);
            if (exprinfo.IsExpression)
                return evaluator.Evaluate(exprinfo)?.ToString();
            else
                return exprinfo.EvalConst(false).ToString();
        }

        /// <summary>
        /// 获取显示名称，并转义其中的特殊字符
        /// </summary>
        internal static string GetDisplayText(this ExpressionInfo expr, bool toEscape = true)
        {
            // The name is trimmed and escaped, so texts from this helper can be joined with the
            // separators below without ambiguity.
            return GrapeCity.ActiveReports.Core.ReportItems.Chart.Rendering.ExpressionInfoExtensions.GetDisplayName(expr).TrimAndEscape(toEscape);
        }

        internal static string TrimAndEscape(this string str, bool toEscape = true)
        {
            str = str.Trim();
            // A backslash is put before each comma, greater-than, colon and pipe; for example,
            // "Sales: A,B" becomes "Sales\: A\,B". Commas join value names in CreateValueField and
            // greater-than joins category levels in CreateCategoryField, so escaped characters
            // inside a name are kept apart from those separators.
            return !toEscape ? str : Regex.Replace(str, "[,>:|]", m => @"\" + m.Value);
        }

        private static List<IGroupSort> CreateDetailFields(IPlot plot)
        {
            List<IGroupSort> details = new List<IGroupSort>();
            // Series groupings are reversed and kept only if they have at least one group
            // expression and all of them are non-empty expressions. Each grouping's expression
            // texts are concatenated, and all groupings are concatenated with no separator into
            // one detail field.
            var fields = plot.Definition.SeriesGroupings.Reverse().Where(g => g.Grouping.GroupExpressions.Count > 0 && g.Grouping.GroupExpressions.All(e => e.IsExpression && !e.IsEmptyString)).Select(g => string.Join("", g.Grouping.GroupExpressions.Select(e => e.GetDisplayText()))).ToArray();
            var tmp = string.Join("", fields);
            if (!string.IsNullOrEmpty(tmp))
            {
                DataGroupingOptions detailField = new DataGroupingOptions(null, null)
                {
                    field = ChartUtility.GetDetailFieldName(tmp),
                    group = (plot.Config.SeriesArrangement == SeriesArrangement.Beside) ? Group.None : Group.Stack,
                };
                details.Add(detailField);
            }

            // Null rather than an empty list is returned when there is no detail, and callers read
            // it with null-conditional operators.
            if (details.Count > 0)
            {
                return details;
            }
            return null;
        }

        private static List<IFieldAggregate> CreateValueField(IChart chart, DataSeriesCollection dataSeries, IPlot plot)
        {
            List<IFieldAggregate> fields = new List<IFieldAggregate>();
            foreach (var series in dataSeries)
            {
                // A series with no values adds no field. Stock and range types also need at least
                // two values, or the series is skipped.
                if (series.Values.Count == 0) continue;

                switch (plot.Type)
                {
                    case PlotType.Candlestick:
                    case PlotType.HighLowOpenClose:
                        if (series.Values.Count >= 2)
                            fields.Add(new StockField(null, null)
                            {
                                field = CreateOHLCData(series, (IExpressionEvaluatorService)((IServiceProvider)chart).GetService(typeof(IExpressionEvaluatorService))),
                            });
                        break;
                    case PlotType.HighLowClose:
                        if (series.Values.Count >= 2)
                            fields.Add(new StockField(null, null)
                            {
                                field = CreateHLCData(series, (IExpressionEvaluatorService)((IServiceProvider)chart).GetService(typeof(IExpressionEvaluatorService))),
                            });
                        break;
                    case PlotType.Gantt:
                    case PlotType.RangeArea:
                    case PlotType.RangeBar:
                    case PlotType.RangeColumn:
                        if (series.Values.Count >= 2)
                            fields.Add(new RangeFieldOptions(null, null)
                            {
                                field = CreateSeriesSpanRange(series, (IExpressionEvaluatorService)((IServiceProvider)chart).GetService(typeof(IExpressionEvaluatorService))),
                            });
                        break;
                    default:
                        // Default types use the distinct caption-or-value texts of all values,
                        // joined by commas. For a definition that supports XY but is not an XY
                        // type and has more than one value, only the second value is used: values
                        // [X, Y] give field Y.
                        var dpNames = ValueUtils.Uniq(series.Values.Select(i => i.GetCaptionOrValueText((IExpressionEvaluatorService)((IServiceProvider)chart).GetService(typeof(IExpressionEvaluatorService)))));
                        if (plot.Definition.IsXYSupported && !plot.Definition.IsXYType() && series.Values.Count > 1)
                            dpNames = ValueUtils.Uniq(series.Values.Skip(1).Take(1).Select(i => i.GetCaptionOrValueText((IExpressionEvaluatorService)((IServiceProvider)chart).GetService(typeof(IExpressionEvaluatorService)))));
                        if (dpNames.Any())
                            fields.Add(new DataField2(null, null)
                            {
                                field = string.Join(",", dpNames),
                            });
                        break;
                }
            }
            return fields;
        }

        private static RangeEncoding CreateSeriesSpanRange(DataSeries series, IExpressionEvaluatorService chart)
        {
            // The first value is the lower bound and the second the upper bound; the caller has
            // already checked that there are at least two.
            DataValue lower = series.Values[0];
            DataValue upper = series.Values[1];
            return new RangeBounds(null, null)
            {
                lower = lower.GetCaptionOrValueText(chart),
                upper = upper.GetCaptionOrValueText(chart),
            };
        }

        private static IStockField CreateOHLCData(DataSeries series, IExpressionEvaluatorService chart)
        {
            // Values are read by position: 0 high, 1 low, 2 open, 3 close. Open and close are left
            // null when that position is missing or its value is empty.
            DataValue high = series.Values[0];
            DataValue low = series.Values[1];
            DataValue open = series.Values.Count > 2 ? !series.Values[2].Value.IsNullOrEmpty() ? series.Values[2] : null : null;
            DataValue close = series.Values.Count > 3 ? !series.Values[3].Value.IsNullOrEmpty() ? series.Values[3] : null : null;

            return new StockDataPoint(null, null)
            {
                low = low.GetCaptionOrValueText(chart, true, true),
                high = high.GetCaptionOrValueText(chart, true, true),
                open = open != null ? open.GetCaptionOrValueText(chart, true, true) : null,
                close = close != null ? close.GetCaptionOrValueText(chart, true, true) : null
            };
        }

        private static IStockField CreateHLCData(DataSeries series, IExpressionEvaluatorService chart)
        {
            // Same positional reading as the OHLC case without open: 0 high, 1 low, 2 close. Close
            // is optional and null when missing or empty.
            DataValue high = series.Values[0];
            DataValue low = series.Values[1];
            DataValue close = series.Values.Count > 2 ? !series.Values[2].Value.IsNullOrEmpty() ? series.Values[2] : null : null;

            return new StockDataPoint(null, null)
            {
                low = low.GetCaptionOrValueText(chart, true, true),
                high = high.GetCaptionOrValueText(chart, true, true),
                close = close != null ? close.GetCaptionOrValueText(chart, true, true) : null
            };
        }

        private static DimensionOptions CreateCategoryField(CategoryGroupingCollection collection)
        {
            // Each grouping whose expressions are all non-empty expressions contributes its first
            // expression's field name. Levels are joined with greater-than, so two groupings give
            // catA>catB.
            var fields = collection.Where(g => g.Grouping.GroupExpressions.Count > 0 && g.Grouping.GroupExpressions.All(e => e.IsExpression && !e.IsEmptyString)).Select(g => ChartUtility.GetCategoryFieldName(g.Grouping.GroupExpressions.First().GetDisplayText())).ToArray();
            if (!fields.Any())
            {
                // With no usable expression, the first grouping with a non-empty name supplies the
                // field. If there is none, the field is null.
                var fis = collection.Where(g => !string.IsNullOrEmpty(g.Grouping.Name)).FirstOrDefault();
                return new DimensionOptions(null, null)
                {
                    field = fis?.Grouping?.Name?.TrimAndEscape()
                };
            }
            return new DimensionOptions(null, null)
            {
                field = fields.Aggregate((field1, field2) => field1 + ">" + field2)
            };
        }

        private static List<IAggregateOnly> CreateTextField(DataSeriesCollection dataSeries, CategoryGroupingCollection categoryGroups)
        {
            List<IAggregateOnly> fields = new List<IAggregateOnly>();

            foreach (var series in dataSeries)
            {
                // Each series with a non-empty label expression adds one point-label text field.
                var label = series.Label.Value.GetDisplayText();
                if (!string.IsNullOrEmpty(label))
                {
                    fields.Add(new AggregateOption2(null, null)
                    {
                        field = ChartUtility.GetPointLabelToolTipName(label),
                    });
                }
            }
            // Category fields are added only if at least one grouping has a label; then every
            // grouping contributes. A labelled one is named from its label expression's hash code,
            // and the others use their first group expression's name. A null name is skipped.
            if (categoryGroups.Any(i => !i.Label.IsNullOrEmpty()))
            {
                foreach (var grp in categoryGroups)
                {
                    string labelName = !(grp.Label.IsNullOrEmpty()) ?
                                    ChartUtility.GetCategoryLabelName(grp.Label.GetHashCode().ToString()) :
                                    ChartUtility.GetCategoryFieldName(grp.Grouping.GroupExpressions.FirstOrDefault().GetDisplayText());
                    if (labelName == null)
                        continue;
                    fields.Add(new AggregateOption2(null, null)
                    {
                        field = labelName
                    });
                }
            }
            return fields;
        }

        private static List<IAggregateOnly> CreateTooltipField(DataSeriesCollection dataSeries)
        {
            List<IAggregateOnly> fields = new List<IAggregateOnly>();
            foreach (var series in dataSeries)
            {
                // Each series with a non-empty tooltip expression adds one tooltip field; series
                // without one add nothing.
                var tooltip = series.ToolTip.Value.GetDisplayText();
                if (!string.IsNullOrEmpty(tooltip))
                {
                    fields.Add(new AggregateOption2(null, null)
                    {
                        field = ChartUtility.GetPointLabelToolTipName(tooltip),
                    });
                }
            }
            return fields;
        }

        private static string GetLegendName(LegendSeries series, string defaultFieldName)
        {
            // None gives null, so the caller sets no encoding. SeriesGroups returns the default
            // detail field, which may itself be null.
            if (series.Mode == LegendMode.None)
            {
                return null;
            }
            else if (series.Mode == LegendMode.SeriesGroups)
            {
                return defaultFieldName;
            }
            else
            {
                // In the remaining modes the legend field's display text is used. If that text
                // maps to the same detail field name as the default, the default is returned, so
                // the encoding reuses the existing detail column.
                var res = series.Field.IsNullOrEmpty() ? null : series.Field?.GetDisplayText();
                if (res != null && ChartUtility.GetDetailFieldName(res) == defaultFieldName)
                    return defaultFieldName;
                return res;
            }
        }
    }
}
