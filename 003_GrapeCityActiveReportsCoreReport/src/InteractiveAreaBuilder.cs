/*
 * Builds the clickable and tooltip regions for a rendered chart. Fill walks each laid-out plot
 * area and tries to match every point model to a render data point through FindMatchedPoint. For
 * each match that has an action or tooltip, FillArea turns the point's shape into a region in
 * twips. FillLegends then adds areas for itemized legend entries. The chart's Actions dictionary
 * is cleared first and then keyed by the same ids given to the areas. Legends are handled after
 * the points of their plot area because they need the plot-model-to-render-plot map built while
 * walking the points.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using GrapeCity.ActiveReports;
using GrapeCity.ActiveReports.Drawing;
using GrapeCity.Enterprise.Data.Expressions;
using InteractiveArea = GrapeCity.ActiveReports.Rendering.Components.InteractiveArea;
using Tooltip = GrapeCity.ActiveReports.Rendering.Components.Tooltip;
using IAction = GrapeCity.ActiveReports.Extensibility.Rendering.Components.IAction;
using IExpressionEvaluatorService = GrapeCity.ActiveReports.Core.Rendering.IExpressionEvaluatorService;
using LegendType = GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition.LegendType;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Stateless helpers. Every member is static, and results flow only through return values, the
    /// passed list and the chart's Actions dictionary.
    /// </summary>
    class InteractiveAreaBuilder
    {
        /// <summary>
        /// Layout shapes are in pixels and regions are in twips: 1440 twips per inch divided by 96
        /// pixels per inch gives 15. For example, x = 10 px in a region whose Left is 300 maps to
        /// 10 * 15 + 300 = 450.
        /// </summary>
        internal const float TwipsPerPx = 15f;

        /// <summary>
        /// Returns an empty list when the chart is not a ChartComponent, or when nothing in it can
        /// be interactive. With needRegion false, areas are still created and actions recorded, but
        /// every geometry stays null.
        /// </summary>
        public static IEnumerable<InteractiveArea> Fill(RenderComponent.IChart chart, IChartLayout chartModel, RectangleF region, bool needRegion = true)
        {
            List<InteractiveArea> interactiveAreas = new List<InteractiveArea>();

            var renderComponent = chart as ChartComponent;
            if (renderComponent == null)
                return interactiveAreas;

            // Clearing first keeps ids from an earlier call out of the dictionary. The
            // null-conditional skips charts without an Actions dictionary.
            chart.Actions?.Clear();

            // Exits early when, for every plot, every data series has an empty action and an empty
            // tooltip, and the plot's color, shape and size series actions are all empty. A plot
            // with no data series counts as empty here.
            if (renderComponent.Plots.All(plot => plot.Definition.DataSeries.All(s => IsEmpty(s.Action) && s.ToolTip.Value.IsEmptyString && IsEmpty(plot.Definition.ColorSeries.Action) && IsEmpty(plot.Definition.ShapeSeries.Action) && IsEmpty(plot.Definition.SizeSeries.Action))))
                return interactiveAreas;

            for (int plotAreaIndex = 0; plotAreaIndex < chartModel.plotAreas.Count; plotAreaIndex++)
            {
                var areaModel = chartModel.plotAreas[plotAreaIndex];

                // Holds only the plots that found a render plot by name. FillLegend looks plots up
                // here and gives no areas to the ones that are missing.
                Dictionary<IPlotModel, RenderComponent.IPlot> plotDictionary = new Dictionary<IPlotModel, RenderComponent.IPlot>();

                // Only the first pane of each plot area is read. Both loops run from last to
                // first, but the ids below use the model's own indexes, so they do not depend on
                // the loop direction.
                for (int plotIndex = areaModel.plotsPanes[0].plots.Count - 1; plotIndex >= 0; plotIndex--)
                {
                    var plotModel = areaModel.plotsPanes[0].plots[plotIndex];

                    // Plots are paired by name. The first render plot with a matching name wins,
                    // and a model with no match is skipped along with all its points.
                    var plot = renderComponent.Plots.FirstOrDefault(p => p.Name == plotModel.option.name);
                    if (plot == null)
                        continue;

                    plotDictionary.Add(plotModel, plot);

                    int pointsCount = plotModel.points.Count;

                    for (int modelPointIndex = pointsCount - 1; modelPointIndex >= 0; modelPointIndex--)
                    {
                        var modelPoint = plotModel.points[modelPointIndex];

                        var evaluator = (IExpressionEvaluatorService)renderComponent.GetService(typeof(IExpressionEvaluatorService));
                        var point = FindMatchedPoint(plot, modelPoint, evaluator);

                        if (point == null)
                            continue;

                        // Points with neither an action nor a tooltip value get no area and no
                        // Actions entry.
                        if (point.Action == null && point.ToolTip?.Value == null)
                            continue;

                        // For plot area 0, plot 2, point 5 these give "id_0_2_5" and "2-5-0". The
                        // area id is also the key under which FillArea stores the action.
                        var areaId = string.Format("id_{0}_{1}_{2}", plotAreaIndex, plotIndex, modelPointIndex);
                        var tooltipId = string.Format("{0}-{1}-0", plotIndex, modelPointIndex);

                        // pointsCount == 1 marks a lone point, which FillArea needs to rebuild a
                        // full pie or donut as a ring.
                        FillArea(renderComponent, region, interactiveAreas, point.Action, modelPoint, areaId, tooltipId, pointsCount == 1, needRegion);
                    }
                }

                // Runs after every plot of this area has been walked, so plotDictionary is
                // complete for this plot area.
                FillLegends(renderComponent, plotDictionary, areaModel, region, interactiveAreas, plotAreaIndex, needRegion);
            }

            return interactiveAreas;
        }

        /// <summary>
        /// Returns the first render data point whose grouping and values match the model. The
        /// model's first item must be a string-keyed dictionary and the model must be an
        /// IDataPointValue, otherwise the result is null. valueId serves both as the key for the
        /// model's value and as the series name compared below.
        /// </summary>
        private static PointAction FindMatchedPoint(RenderComponent.IPlot plot, IChartItem model, IExpressionEvaluatorService eval)
        {
            if (!(model.items.FirstOrDefault() is Dictionary<string, object>))
                return null;

            var data = model.items.FirstOrDefault() as Dictionary<string, object>;
            var vertex = model as IDataPointValue;

            if (vertex != null)
            {
                string valueId = vertex.valueDefinition;
                object category = vertex.dimension?.Value;
                object detailKey = vertex.detail?.Value;

                // If the key is absent, value stays null and only matches null data values.
                data.TryGetValue(valueId, out var value);

                // workaround for 2 block in one category
                var dataPoints = plot.DataPointCollection as CategorizedPoints;
                // With a single category and no category grouping on the first point, the model's
                // category is dropped. That makes every later comparison against it a comparison
                // with null.
                if (dataPoints != null && dataPoints.CategoryCount == 1 && dataPoints.FirstOrDefault()?.CategoryGroupInfo == null)
                    category = null;

                foreach (var dataPoint in plot.DataPointCollection)
                {
                    if (dataPoint == null)
                        continue;

                    bool update = true;
                    // With several series, non-stock plots first filter by series name. The
                    // caption or value texts of the series values are joined with "-", so values
                    // Low and High give "Low-High", which must equal valueId. XY-capable plots
                    // whose point has more than one value use only the second value's text
                    // instead.
                    if (plot.Definition.DataSeries.Count > 1)
                    {
                        if (plot.Definition.Type != Definition.PlotType.HighLowOpenClose &&
                            plot.Definition.Type != Definition.PlotType.HighLowClose &&
                            plot.Definition.Type != Definition.PlotType.Candlestick)
                        {
                            var dataValueName =
                                string.Join("-", dataPoint.DataSeriesDefinition.Values.Select(a => DvOptionBuilder.GetCaptionOrValueText(a, eval, true, false)));
                            if (plot.Definition.IsXYSupported && dataPoint.DataValues.Count() > 1)
                                dataValueName = DvOptionBuilder.GetCaptionOrValueText(dataPoint.DataSeriesDefinition.Values[1], eval, true, false);

                            update = dataValueName == valueId;
                        }

                        if (!update)
                            continue;
                    }

                    // In XY plots, the series group must match the detail key. Then, when a point
                    // has at least two values, value 0 must match the category and value 1 must
                    // match the model value.
                    if (plot.Definition.IsXYType())
                    {
                        if (dataPoint.SeriesGroupInfo != null)
                            update = AreValuesEqual(dataPoint.SeriesGroupInfo.InternalGroupingValues, detailKey);
                        if (update && dataPoint.DataValues != null && dataPoint.DataValues.Length > 1)
                            update = AreValuesEqual(dataPoint.DataValues[0], category) && AreValuesEqual(dataPoint.DataValues[1], value);
                    }
                    else
                    {
                        // logic for Categorical 
                        if (update && dataPoint.SeriesGroupInfo != null)
                        {
                            // A ScriptDate detail is turned into a local DateTime and compared
                            // with the single grouping value rather than the list of grouping
                            // values.
                            if (detailKey is ScriptDate offsetDate)
                            {
                                update = AreValuesEqual(dataPoint.SeriesGroupInfo.InternalGroupingValue, offsetDate.getLocalDateTime());
                            }
                            else
                            {
                                update = AreValuesEqual(dataPoint.SeriesGroupInfo.InternalGroupingValues, detailKey);
                            }

                        }
                        if (update && dataPoint.CategoryGroupInfo != null)
                        {
                            if (category is ScriptDate offsetDate)
                            {
                                update = AreValuesEqual(dataPoint.CategoryGroupInfo.InternalGroupingValue, offsetDate.getLocalDateTime());
                            }
                            else 
                            {
                                update = AreValuesEqual(dataPoint.CategoryGroupInfo.InternalGroupingValue, category);
                            }
                        }

                        var highLowModel = vertex as IStockPointView;
                        // Stock plots compare value 0 with High and value 1 with Low. HighLowClose
                        // then checks value 2 against close. The other stock types check value 2
                        // against Open and value 3 against close, but only when the series defines
                        // that many values.
                        if (update && highLowModel != null && (plot.Definition.Type == Definition.PlotType.Candlestick || plot.Definition.Type == Definition.PlotType.HighLowOpenClose || plot.Definition.Type == Definition.PlotType.HighLowClose))
                        {
                            update = AreValuesEqual(dataPoint.DataValues[0], highLowModel.High);
                            update = update && AreValuesEqual(dataPoint.DataValues[1], highLowModel.Low);
                            if ((plot.Definition.Type == Definition.PlotType.HighLowClose && dataPoint.DataSeriesDefinition.Values.Count() > 2) && update)
                            {
                                update = update && AreValuesEqual(dataPoint.DataValues[2], highLowModel.close);
                            }
                            else
                            {
                                if (dataPoint.DataSeriesDefinition.Values.Count() > 2 && update)
                                {
                                    update = update && AreValuesEqual(dataPoint.DataValues[2], highLowModel.Open);
                                }
                                if (dataPoint.DataSeriesDefinition.Values.Count() > 3 && update)
                                {
                                    update = update && AreValuesEqual(dataPoint.DataValues[3], highLowModel.close);
                                }
                            }
                        }
                        else if (update)
                        {
                            var rangeModel = vertex as IRangePoint;

                            // Range bar, Gantt and range column points keep lower in value 0 and
                            // upper in value 1.
                            if (rangeModel != null && (plot.Definition.Type == Definition.PlotType.RangeBar || plot.Definition.Type == Definition.PlotType.Gantt || plot.Definition.Type == Definition.PlotType.RangeColumn))
                            {
                                update = AreValuesEqual(dataPoint.DataValues[1], rangeModel.upper?.Value);
                                update = update && AreValuesEqual(dataPoint.DataValues[0], rangeModel.lower?.Value);
                            }
                            else if (update && plot.Definition.Type == Definition.PlotType.RangeArea)
                            {
                                // The model's two range values are read from the parts of valueId.
                                // "Low-High" reads data["Low"] as lower and data["High"] as upper.
                                // An id without '-' reads the same key for both.
                                data.TryGetValue(valueId.Split('-').First(), out var lowerValue);
                                data.TryGetValue(valueId.Split('-').Last(), out var upperValue);

                                update = AreValuesEqual(dataPoint.DataValues[1], upperValue);
                                update = update && AreValuesEqual(dataPoint.DataValues[0], lowerValue);
                            }
                            else if (update && plot.Definition.IsXYSupported && dataPoint.DataValues.Count() > 1)
                            {
                                // XY-capable points with more than one value compare their second
                                // value. Any other point compares its first value.
                                update = AreValuesEqual(dataPoint.DataValues[1], value);
                            }
                            else if (update && dataPoint.DataValues != null)
                            {
                                update = AreValuesEqual(dataPoint.DataValues.First(), value);
                            }
                        }
                    }

                    // The search stops at the first point that passes. The `as` cast yields null
                    // when that point is not a PointAction.
                    if (update)
                        return dataPoint as PointAction;
                }

            }

            return null;
        }

        /// <summary>
        /// Records the action under areaId whenever Actions exists, including a null action for
        /// tooltip-only points. An area is added only when the model has a non-blank tooltip
        /// template or the action is non-null. A tooltip area is added even if the action is null.
        /// </summary>
        private static void FillArea(RenderComponent.IChart renderComponent, RectangleF area, ICollection<InteractiveArea> interactiveAreas, IAction action, IChartItem model, string areaId, string tooltipId, bool oneItem, bool needRegion)
        {
            RegionEx areaGeometry = null;
            if (needRegion)
            {
                // Starts from the shape's own outline, as traced by GetPath. The outline is
                // replaced below only for a lone sector.
                areaGeometry = RegionEx.CreateRegion(GetPath(model, area));

                var shapeModel = (IChartPointView)model.queryInterface("IShapeModel");
                // A single-point pie or donut drawn as SectorShape is rebuilt as outer disc minus
                // inner disc. A 360° sweep would otherwise close onto the centre or the seam and
                // not give the expected ring.
                if (oneItem && shapeModel._shape() is SectorShape)
                {
                    areaGeometry = new RegionEx();
                    areaGeometry.Union(GetOutside(model, area));
                    areaGeometry.Exclude(GetInside(model, area));
                }
            }

            if (renderComponent.Actions != null)
                renderComponent.Actions[areaId] = action;
            
            if (!string.IsNullOrWhiteSpace(model.tooltip.template))
            {
                // The tooltip text is the model's tooltip HTML, reduced to plain lines by
                // ReplaceString.
                var itooltipInfo = (IHtmlProvider)model.queryInterface("ITooltipInfo");
                string content = itooltipInfo.GetHtml();
                var tooltip = new Tooltip(tooltipId, string.Empty, ReplaceString(content));
                var interactiveArea = new InteractiveArea(areaId, areaGeometry, action, tooltip);
                interactiveAreas.Add(interactiveArea);
            }
            else if (action != null)
            {
                var interactiveArea = new InteractiveArea(areaId, areaGeometry, action);
                interactiveAreas.Add(interactiveArea);
            }
        }

        /// <summary>
        /// The legend counter advances only for legends of a recognized type. In plot area 1, a
        /// color legend that follows a skipped legend therefore gets id "1_0".
        /// </summary>
        private static void FillLegends(RenderComponent.IChart renderComponent, IDictionary<IPlotModel, RenderComponent.IPlot> plotDictionary, IPlotAreaModel area, RectangleF region, IList<InteractiveArea> interactiveAreas, int plotAreaIndex, bool needRegion)
        {
            int legendItemId = 0;
            foreach (var legend in area.legends)
            {
                if (!TryFindLegendType(legend, out var legendType))
                    continue;

                var legendId = $"{plotAreaIndex}_{legendItemId++}";

                FillLegend(renderComponent, plotDictionary, legend, legendId, legendType.Value, region, interactiveAreas, needRegion);
            }
        }

        /// <summary>
        /// For each distinct plot referenced by the legend's items, walks all of the legend's
        /// items. The per-plot position legendItemId selects size ranges. The id counter
        /// legendItemIndex is not reset between plots, so item ids keep rising across them.
        /// </summary>
        private static void FillLegend(RenderComponent.IChart renderComponent, IDictionary<IPlotModel, RenderComponent.IPlot> plotDictionary, ILegendInfo legendModel, string legendId, LegendType legendType, RectangleF area, IList<InteractiveArea> interactiveAreas, bool needRegion)
        {
            if (legendModel == null)
                return;

            var legendItemIndex = 0;
            var legendItem = (ILegendBlock)legendModel.queryInterface("IItemizedLegendModel");
            // Items whose related models have no plot ancestor drop out, and Distinct leaves each
            // plot once.
            foreach (var plotModel in legendItem.items.Select(a => FindPlotForLegend(a)).Where(p => p != null).Distinct().Where(p => p != null))
            {
                var legendItemId = 0;
                foreach (var itemModel in legendItem.items)
                {
                    // A legend plot with no matching render plot is not in plotDictionary and
                    // gets no areas.
                    if (!plotDictionary.TryGetValue(plotModel, out var dataPlot))
                        break;
                    IAction action = FindLegendAction(dataPlot, itemModel, legendItemId, legendType);

                    legendItemId++;

                    // A hidden stub item uses up an id number. For items A (with action), stub (no
                    // action) and B (with action), the ids end in _0 and _2.
                    if (itemModel.title == "StubLegendValueHidden")
                        legendItemIndex++;

                    if (action == null)
                        continue;

                    // The same id keys both the Actions entry and the area, as with points.
                    var itemId = $"legend_id_{legendId}_{legendItemIndex++}";
                    if (renderComponent.Actions != null)
                        renderComponent.Actions[itemId] = action;

                    RegionEx areaGeometry = null;
                    if (needRegion)
                    {
                        // The bounds of the item's first shape are in pixels and are scaled into
                        // twips. Bounds (10, 20, 8, 8) in an area at (100, 200) give the rectangle
                        // (250, 500, 120, 120).
                        var bounds = Rendering.ChartModel.GetShapeBounds(((IShapeContainer)itemModel.queryInterface("IShapeModel")).shapes.FirstOrDefault());

                        areaGeometry = RegionEx.CreateRegion(new RectangleF(area.Left + bounds.X * TwipsPerPx, area.Top + bounds.Y * TwipsPerPx, bounds.Width * TwipsPerPx, bounds.Height * TwipsPerPx));
                    }

                    var interactiveArea = new InteractiveArea(itemId, areaGeometry, action);
                    interactiveAreas.Add(interactiveArea);
                }
            }
        }

        /// <summary>
        /// Returns the plot above the first related model that has one, or null when none does.
        /// </summary>
        private static IPlotModel FindPlotForLegend(ILegendItemModel legendItem)
        {
            foreach (var model in legendItem.relatedModels())
            {
                var dataPlot = FindPlot(model);
                if (dataPlot != null)
                    return dataPlot;
            }

            return null;
        }

        /// <summary>
        /// Starts from the parent, so a model that is itself a plot is not returned. The walk ends
        /// at the first Plot ancestor or at the root.
        /// </summary>
        private static IPlotModel FindPlot(IElementView model)
        {
            var currentModel = model.parent;
            while (currentModel != null)
            {
                if (currentModel.ElementType == GrapeCity.DataVisualization.Options.ElementType.Plot)
                    return (IPlotModel)currentModel;
                currentModel = currentModel.parent;
            }

            return null;
        }

        /// <summary>
        /// Compares a legend point value with a legend title. bool.TryParse accepts "True" and
        /// "true". DateTime.TryParse reads the title in the current culture. Other values are
        /// turned into invariant text, so 1.5 matches "1.5". A null source matches only a null
        /// title.
        /// </summary>
        private static bool IsValueEqualToText(object source, string target)
        {
            var result = false;

            if (source is bool)
            {
                var expected = (bool)source;
                return bool.TryParse(target, out var actual) && actual == expected;
            }
            else if (source is DateTime)
            {
                var expectedDateTime = (DateTime)source;
                result = target != null && DateTime.TryParse(target, out var actualDateTime) && actualDateTime == expectedDateTime;
            }
            else
            {
                result = source == null ? target == null : Convert.ToString(source, System.Globalization.CultureInfo.InvariantCulture) == target;
            }

            return result;
        }

        /// <summary>
        /// Both values null counts as equal, and exactly one null does not. Same types use Equals.
        /// Otherwise, both values are turned into decimal or double when possible. An int 3 and a
        /// double 3.0 compare as 3.0 == 3.0 and are equal.
        /// </summary>
        private static bool AreValuesEqual(object source, object target)
        {
            if (source == null && target == null)
                return true;
            if (source == null || target == null)
                return false;
            if (source.GetType() == target.GetType())
                return source.Equals(target);

            // Only a DateTime source paired with a ScriptDate target gets this tick comparison,
            // using the ScriptDate's local time.
            if (source is DateTime sourceDateTime && target is ScriptDate targetDate)
                return targetDate.getLocalDateTime()?.Ticks == sourceDateTime.Ticks;

            try
            {
                if (source is decimal sourceDecimal)
                    return sourceDecimal == Convert.ToDecimal(target);

                // Conversion also covers strings, so "3" against 3 converts the string in the
                // current culture and is equal. A failed conversion lands in the catch and gives
                // false.
                if (source is IConvertible sourceConvertible && target is IConvertible targetConvertible)
                    return Convert.ToDouble(sourceConvertible) == Convert.ToDouble(targetConvertible);

                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Color and shape legends pick the first non-null legend point whose value text equals the
        /// item title. Size legends match numeric ranges instead. Any other legend type gets no
        /// action.
        /// </summary>
        private static IAction FindLegendAction(RenderComponent.IPlot dataPlot, ILegendItemModel itemModel, int index, LegendType type)
        {
            switch (type)
            {
                case LegendType.Color:
                    {
                        var points = dataPlot.ColorLegend.PointCollection;
                        if (points == null)
                            return null;
                        var item = points.Where(p => p != null).FirstOrDefault(p => IsValueEqualToText(p.Value, itemModel.title));
                        if (item == null)
                            return null;
                        return item.Action;
                    }
                case LegendType.Shape:
                    {
                        var points = dataPlot.ShapeLegend.PointCollection;
                        if (points == null)
                            return null;
                        return points.Where(p => p != null).FirstOrDefault(p => IsValueEqualToText(p.Value, itemModel.title))?.Action;
                    }
                case LegendType.Size:
                    {
                        if (dataPlot.SizeLegend.PointCollection == null || !dataPlot.SizeLegend.PointCollection.Any())
                            return null;
                        if (dataPlot.SizeLegend.RangeOptions == null || !dataPlot.SizeLegend.RangeOptions.Any())
                        {
                            // Without range options, the title gives the bounds. "10 - 20" loses
                            // its spaces, becomes "10-20", and splits into min "10" and max "20".
                            // A title with no '-' gives no action.
                            var valuesList = itemModel.title.Replace(" ", "").Trim().Split('-');
                            if (valuesList.Length > 1)
                            {
                                string maxValue = valuesList[1], minValue = valuesList[0];
                                return FindLegendActionForLegendSize(dataPlot.SizeLegend.PointCollection, minValue, maxValue, index);
                            }
                        }
                        else
                        {
                            // With range options, the item position picks the range, and its lower
                            // bound is the previous range's To, or 0 for the first. With Tos 10
                            // and 20, position 1 covers (10, 20].
                            var rangeOption = dataPlot.SizeLegend.RangeOptions[index];
                            var minValue = index > 0 ? dataPlot.SizeLegend.RangeOptions[index-1].To : 0;
                            var maxValue = rangeOption.To;
                            return FindLegendActionForSizeRangled(dataPlot.SizeLegend.PointCollection, minValue, maxValue, index);
                        }
                    }
                    break;
                default:
                    return null;
            }

            return null;
        }
        /// <summary>
        /// Returns the first action of a point whose double value lies in (lower, upper]. Only for
        /// the first range does a value equal to the lower bound also count. With i = 0 and lower
        /// 0, a value of 0 matches. With i = 1 and lower 10, 10 does not match but 10.5 does.
        /// Values that are not boxed doubles are never matched.
        /// </summary>
        private static IAction FindLegendActionForSizeRangled(RenderComponent.IPointCollection<RenderComponent.IPlotLegendPoint> lagendPointCollection, double lowerLimit, double upperLimit, int i)
        {
            IAction action = null;
            foreach (var p in lagendPointCollection)
            {
                if (p != null && p.Value != null)
                {
                    var value = p.Value;
                    if (value is double)
                    {
                        var modelValue = (double)value;
                        action = ((i == 0 && modelValue == lowerLimit) || (modelValue > lowerLimit && modelValue <= upperLimit)) ? p.Action : null;
                    }
                }

                if (action != null)
                    return action;
            }

            return action;
        }
        /// <summary>
        /// Bounds are parsed in the invariant culture. A text that fails to parse leaves that bound
        /// at 0.
        /// </summary>
        private static IAction FindLegendActionForLegendSize(RenderComponent.IPointCollection<RenderComponent.IPlotLegendPoint> lagendPointCollection, string lowerLimitString, string upperLimitString, int i)
        {
            double.TryParse(upperLimitString, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out var upperLimit);
            double.TryParse(lowerLimitString, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out var lowerLimit);
            return FindLegendActionForSizeRangled(lagendPointCollection, lowerLimit, upperLimit, i);
        }

        /// <summary>
        /// Only ItemizedLegendView legends of color, size or shape type are mapped onto the chart
        /// definition's legend type. All others return false and get no areas.
        /// </summary>
        private static bool TryFindLegendType(ILegendInfo legend, out LegendType? type)
        {
            type = null;

            var legendRenderer = legend as ItemizedLegendView;
            if (legendRenderer == null)
                return false;

            switch (legendRenderer._option.type)
            {
                case GrapeCity.DataVisualization.Options.LegendType.Color:
                    type = LegendType.Color;
                    break;
                case GrapeCity.DataVisualization.Options.LegendType.Size:
                    type = LegendType.Size;
                    break;
                case GrapeCity.DataVisualization.Options.LegendType.Shape:
                    type = LegendType.Shape;
                    break;
                default:
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Turns tooltip HTML into plain lines. Null or empty input gives null. Each
        /// "&lt;div&gt;…&lt;/div&gt;&lt;/div&gt;" match keeps its text: Substring(5, length - 17)
        /// drops the 5-character "&lt;div&gt;" and the 12-character "&lt;/div&gt;&lt;/div&gt;". For
        /// example, "&lt;div&gt;Sales: 10&lt;/div&gt;&lt;/div&gt;" gives "Sales: 10". The texts are
        /// joined with CRLF, and if nothing is found the input is returned unchanged.
        /// </summary>
        private static string ReplaceString(string source)
        {
            if (String.IsNullOrEmpty(source))
            {
                return null;
            }
            // Without the Singleline option, '.' stops at line breaks, so each match must lie
            // within one line.
            System.Text.RegularExpressions.Regex regexParentheses = new System.Text.RegularExpressions.Regex("<div>(.*?)</div></div>");
            var mc = regexParentheses.Matches(source);
            string result = "";
            for (int i = 0; i < mc.Count; i++)
            {
                result = result + mc[i].Value.Substring(5, mc[i].Value.Length - 17).Trim(new char[] { '\r', '\n' }).Trim() + "\r\n";
            }
            result = result.Trim(new char[] { '\r', '\n' });
            if (!String.IsNullOrEmpty(result))
            {
                return result;
            }
            return source;
        }

        /// <summary>
        /// Traces the full outer circle of the sector. The square of side 2 * radius around the
        /// center is scaled to twips, and the angles are converted from radians to degrees. A sweep
        /// of 2π becomes 360°.
        /// </summary>
        private static PathEx GetOutside(IChartItem model, RectangleF area)
        {
            var path = new PathEx();

            var pieModel = (SectorShape)((IChartPointView)model.queryInterface("IShapeModel"))._shape();
            path.AddArc((float)(pieModel.center.X - pieModel.radius) * TwipsPerPx + area.Left, (float)(pieModel.center.Y - pieModel.radius) * TwipsPerPx + area.Top, (float)pieModel.radius * 2 * TwipsPerPx, (float)pieModel.radius * 2 * TwipsPerPx, (float)(pieModel.startAngle * 180 / Math.PI), (float)(pieModel.sweepAngle * 180 / Math.PI));
            path.CloseFigure();

            return path;
        }

        /// <summary>
        /// Traces the inner circle backwards, from the end angle with a negative sweep. Excluding
        /// it from the outer disc in FillArea leaves the ring.
        /// </summary>
        private static PathEx GetInside(IChartItem model, RectangleF area)
        {
            var path = new PathEx();

            var pieModel = (SectorShape)((IChartPointView)model.queryInterface("IShapeModel"))._shape();
            path.AddArc((float)(pieModel.center.X - pieModel.innerRadius) * TwipsPerPx + area.Left, (float)(pieModel.center.Y - pieModel.innerRadius) * TwipsPerPx + area.Top, (float)pieModel.innerRadius * 2 * TwipsPerPx, (float)pieModel.innerRadius * 2 * TwipsPerPx, (float)((pieModel.startAngle + pieModel.sweepAngle) * 180 / Math.PI), (float)(-pieModel.sweepAngle * 180 / Math.PI));
            path.CloseFigure();

            return path;
        }

        /// <summary>
        /// Converts the point's layout shape to a twips path offset by the area's top-left. Rotated
        /// shapes use only leftTop and Size, polygons become closed polygons and polylines stay
        /// open lines. Any other shape adds nothing, apart from the candle geometry added for stock
        /// models.
        /// </summary>
        private static PathEx GetPath(IChartItem model, RectangleF area)
        {
            var path = new PathEx();

            var shapeModel = (IChartPointView)model.queryInterface("IShapeModel");
            var shape = shapeModel._shape();
            if (shape is RotatedShape)
            {
                var rectModel = (RotatedShape)shape;
                path.AddRectangle(new RectangleF((float)rectModel.leftTop.X * TwipsPerPx + area.Left, (float)rectModel.leftTop.Y * TwipsPerPx + area.Top, (float)rectModel.Size.width * TwipsPerPx, (float)rectModel.Size.height * TwipsPerPx));
            }
            else if (shape is PolygonShape2)
            {
                var rectModel = (PolygonShape2)shape;
                path.AddPolygon(rectModel.points.Select(a => new PointF((float)a.X * TwipsPerPx + area.Left, (float)a.Y * TwipsPerPx + area.Top)).ToArray());
            }
            else if (shape is PolylineShape)
            {
                var lineModel = (PolylineShape)shape;
                path.AddLines(lineModel.points.Select(a => new System.Numerics.Vector2((float)a.X * TwipsPerPx + area.Left, (float)a.Y * TwipsPerPx + area.Top)).ToArray());
            }
            else if (shape is SectorShape)
            {
                //Pie
                var pieModel = (SectorShape)shape;

                path.AddArc((float)(pieModel.center.X - pieModel.radius) * TwipsPerPx + area.Left, (float)(pieModel.center.Y - pieModel.radius) * TwipsPerPx + area.Top, (float)pieModel.radius * 2 * TwipsPerPx, (float)pieModel.radius * 2 * TwipsPerPx, (float)(pieModel.startAngle * 180 / Math.PI), (float)(pieModel.sweepAngle * 180 / Math.PI));

                // An inner radius under 1 px is drawn as a pie slice closed through the center,
                // except for a full 360° sweep. A larger inner radius adds the reversed inner arc,
                // which closes the outline as a donut segment.
                if (pieModel.innerRadius < 1)
                {
                    if (pieModel.sweepAngle < 2 * Math.PI)
                        path.AddLineTo(new System.Numerics.Vector2((float)pieModel.center.X * TwipsPerPx + area.Left, (float)pieModel.center.Y * TwipsPerPx + area.Top));
                }
                else
                    path.AddArc((float)(pieModel.center.X - pieModel.innerRadius) * TwipsPerPx + area.Left, (float)(pieModel.center.Y - pieModel.innerRadius) * TwipsPerPx + area.Top, (float)pieModel.innerRadius * 2 * TwipsPerPx, (float)pieModel.innerRadius * 2 * TwipsPerPx, (float)((pieModel.startAngle + pieModel.sweepAngle) * 180 / Math.PI), (float)(-pieModel.sweepAngle * 180 / Math.PI));

                path.CloseFigure();
            }

            if (model is IStockPointModel)
            {
                // Stock models also get their wick rectangles, so a hit on the wick counts as a
                // hit on the point.
                path.AddPath(GetCandleGeometry(model, area));
            }

            return path;
        }

        /// <summary>
        /// Adds wick rectangles above and below the candle body. Each wick is 45 twips wide, which
        /// is 3 px, and starts 1 px left of the body's center. A wick's length is the body's pixel
        /// height times the wick's value span divided by the body's value span. A model with Open
        /// equal to close gets no wicks.
        /// </summary>
        private static PathEx GetCandleGeometry(IChartItem model, RectangleF area)
        {
            var candelModel = (IStockPointModel)model;
            var path = new PathEx();
            var shapeModel = (IChartPointView)model.queryInterface("IShapeModel");
            if (candelModel != null)
            {
                var cand = (RotatedShape)shapeModel._shape();
                var highValue = candelModel.Open ?? 0d;
                var lowValue = candelModel.close ?? 0d;
                var upperValue = candelModel.High;
                var lowerValue = candelModel.Low;

                var xCen = (float)(cand.leftTop.X + (cand.rightTop.X - cand.leftTop.X) / 2) - 1;

                // Upper wick traced: with a body from y 100 to 140, Open 50, close 30 and High 60,
                // the length is 40 * (60 - 50) / 20 = 20 px. The wick starts at y 80 and is (100 -
                // 80) * 15 = 300 twips tall.
                if (highValue < upperValue && upperValue!=null && highValue != lowValue)
                {
                    var ytop = cand.leftTop.Y;
                    var diff3 = Math.Abs(cand.leftTop.Y - cand.rightBottom.Y);
                    var diff2 = (upperValue - highValue);
                    var diff1 = upperValue is null? null :(diff3 * diff2);
                    var diff = Math.Abs(highValue - lowValue);
                    var final = diff1 == null ? null : (diff1 / diff);
                    var result = final == null ? null : (ytop - final);
                    var r1 = (float)result;
                    path.AddRectangle(new RectangleF((float)xCen * TwipsPerPx + area.Left, (float)r1* TwipsPerPx + area.Top, 45, ((float)cand.leftTop.Y - (float)r1) * TwipsPerPx));
                }
                // Lower wick: when close exceeds Low, the wick hangs below the body's bottom edge
                // by 40 * (close - Low) / |Open - close| px for the same body height.
                if (lowValue > lowerValue && lowerValue != null && highValue != lowValue)
                {
                    var yBottom = cand.rightBottom.Y;
                    var diff3 = Math.Abs(cand.leftTop.Y - cand.rightBottom.Y);
                    var diff2 = (lowValue - lowerValue);
                    var diff1 = lowerValue is null ? null : (diff3 * diff2);
                    var diff = Math.Abs(highValue - lowValue);
                    var final = diff1 == null ? null : (diff1 / diff);
                    var result = final == null ? null : (yBottom + final);
                    var r2 = (float)result;
                    path.AddRectangle(new RectangleF((float)xCen * TwipsPerPx + area.Left, (float)cand.rightBottom.Y * TwipsPerPx + area.Top, 45, ((float)r2 -(float)cand.rightBottom.Y) * TwipsPerPx));
                }
            }

            return path;
        }

        /// <summary>
        /// A null action counts as empty. A non-null action counts as empty only when it has no
        /// apply parameters, no bookmark link, no drillthrough report name or parameters, and no
        /// hyperlink.
        /// </summary>
        private static bool IsEmpty(PageReportModel.Action action)
        {
            if (action != null)
            {
                return action.ApplyParameters == null && action.BookmarkLink.IsNullOrEmpty() && action.Drillthrough.ReportName.IsNullOrEmpty() && action.Drillthrough.Parameters.Count == 0 && action.Hyperlink.IsNullOrEmpty();
            }
            return true;
        }

    }
}
