/*
 * Pushes legend-derived styling onto the point and series views of the plot views related to a
 * legend. _apply picks one branch by the legend's interface: data-points map, size, lightness or
 * linear color. For each related plot view that is an IParallelPlotView, it runs the matching
 * Apply method. Each Apply method first checks the legend type through LegendTypeChecker and then
 * writes legend color, shape, size or lightness onto individual point views. After that branch, a
 * color-iterator host obtained through queryInterface lets SeriesColorAssigner give fallback
 * colors to the series of the related plot views.
 */
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class LegendStyleApplier2 : ILegendAdopter
    {
        /// <summary>
        /// The else-if chain handles only the first interface that matches, so a legend that
        /// implements several of them gets a single treatment. In every branch, related plot views
        /// that are not IParallelPlotView are skipped silently.
        /// </summary>
        public void _apply(IPlotView2 theObject, ILegend theSeries)
        {
            if (theSeries is ILegendDataPointsMapHost)
            {
                foreach (var plotView in ((ILegendDataPointsMapHost)theSeries)._findRelatedPlotViews(theObject))
                {
                    if (plotView is IParallelPlotView)
                    {
                        ApplyDataPointsMap((IParallelPlotView)plotView, (ILegendDataPointsMapHost)theSeries);
                    }
                }
            }
            else if (theSeries is ISizeLegend)
            {
                foreach (var plotView in ((ISizeLegend)theSeries)._findRelatedPlotViews(theObject))
                {
                    if (plotView is IParallelPlotView)
                    {
                        ApplySize(theObject._getDefinition(), (IParallelPlotView)plotView, (ISizeLegend)theSeries);
                    }
                }
            }
            else if (theSeries is ILightnessLegend)
            {
                foreach (var plotView in theSeries._findRelatedPlotViews(theObject))
                {
                    if (plotView is IParallelPlotView)
                    {
                        ApplyLightness(theObject._getDefinition(), (IParallelPlotView)plotView, (ILightnessLegend)theSeries);
                    }
                }
            }
            else if (theSeries is ILinearColorLegend)
            {
                foreach (var plotView in ((ILinearColorLegend)theSeries)._findRelatedPlotViews(theObject))
                {
                    if (plotView is IParallelPlotView)
                    {
                        ApplyLinearColor(theObject._getDefinition(), (IParallelPlotView)plotView, (ILinearColorLegend)theSeries);
                    }
                }
            }
            // This series-color step runs whichever branch ran above, including when none matched.
            // It is skipped when the queried object is not an IColorIteratorBuilderHost or the
            // host returns a null iterator. The related plot views are fetched again here by a
            // second _findRelatedPlotViews call.
            var builderHost = theSeries.queryInterface(TextResources.DecodeText($"{0}/H4", 57788)) as IColorIteratorBuilderHost;

            if (builderHost != null)
            {
                var colorIterator = builderHost._getColorIterator(theObject);

                if (colorIterator != null)
                {
                    new SeriesColorAssigner(colorIterator).AssignSeriesColors(theSeries._findRelatedPlotViews(theObject));
                }
            }
        }
        /// <summary>
        /// Links legend items to point views through _dataPointKeysMap. Each ILegendItem's
        /// data-point key looks up the point views it covers, and each of those receives the item's
        /// color, shape and size. Each aspect is written only if its legend-type check succeeded.
        /// The three checks run once before the loop rather than per item.
        /// </summary>
        private void ApplyDataPointsMap(IParallelPlotView plotView, ILegendDataPointsMapHost legend)
        {
            var applyColor = LegendTypeChecker._isType(legend, (LegendType)ChartDataLoader.GetIntValue(0));
            var applyShape = LegendTypeChecker._isType(legend, (LegendType)ChartDataLoader.GetIntValue(3));
            var applySize = LegendTypeChecker._isType(legend, (LegendType)ChartDataLoader.GetIntValue(1));

            foreach (var item in legend._items())
            {
                if (item is ILegendItem)
                {
                    var legendItem = (ILegendItem)item;
                    // A key that maps to null, or an item that is not an ILegendItem, leaves no
                    // point views changed.
                    var pointViews = legend._dataPointKeysMap._get(legendItem._dataPointKey());

                    if (pointViews != null)
                    {
                        foreach (var pointView in pointViews)
                        {
                            if (applyColor)
                            {
                                pointView._setLegendColor(legendItem._color());
                            }

                            if (applyShape)
                            {
                                pointView._setLegendShape(legendItem._shape);
                            }

                            if (applySize)
                            {
                                pointView._setLegendSize(legendItem.Size);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Runs only when the legend passes the type check. Each series data model receives the
        /// legend's linear scale as its gradient color scale. Because of that scale,
        /// SeriesColorAssigner later skips these series. Each point is then colored from its value
        /// through the legend's color provider.
        /// </summary>
        private void ApplyLinearColor(IPlotAreaDefinition2 definition, IParallelPlotView plotView, ILinearColorLegend legend)
        {
            if (LegendTypeChecker._isType(legend, (LegendType)ChartDataLoader.GetIntValue(0)))
            {
                var seriesViews = plotView._getParallelSeriesViews();

                for (var seriesIndex = ChartDataLoader.GetIntValue(0); seriesIndex < seriesViews.Length; seriesIndex += ChartDataLoader.GetIntValue(1))
                {
                    var seriesView = seriesViews[seriesIndex];
                    seriesView._getParallelSeriesDataModel()._setGradientColorScale(legend._linearScale());

                    var pointViews = seriesView._getParallelPointViews();

                    for (var pointIndex = ChartDataLoader.GetIntValue(0); pointIndex < pointViews.Length; pointIndex += ChartDataLoader.GetIntValue(1))
                    {
                        var pointView = pointViews[pointIndex];
                        double? value = pointView._getValue()._value();
                        IColor color = legend._getColorProvider()._colorWithValue((AggregateValue)value);

                        // When the provider yields no color for a value, the legend's per-point
                        // lookup supplies it instead. Either way, every point in the series gets a
                        // legend color written.
                        if (color == null)
                        {
                            color = legend._getColorByPoint(pointView);
                        }

                        pointView._setLegendColor(color);
                    }
                }
            }
        }
        /// <summary>
        /// Sets per-point legend size from _getSizeByPoint after the legend passes its type check.
        /// Points for which the legend returns no size are not written, so they keep their current
        /// size.
        /// </summary>
        private void ApplySize(IPlotAreaDefinition2 definition, IParallelPlotView plotView, ISizeLegend legend)
        {
            if (LegendTypeChecker._isType(legend, (LegendType)ChartDataLoader.GetIntValue(1)))
            {

                var seriesViews = plotView._getParallelSeriesViews();

                for (var seriesIndex = ChartDataLoader.GetIntValue(0); seriesIndex < seriesViews.Length; seriesIndex += ChartDataLoader.GetIntValue(1))
                {
                    var pointViews = seriesViews[seriesIndex]._getParallelPointViews();

                    for (var pointIndex = ChartDataLoader.GetIntValue(0); pointIndex < pointViews.Length; pointIndex += ChartDataLoader.GetIntValue(1))
                    {
                        var pointView = pointViews[pointIndex];
                        var size = legend._getSizeByPoint(pointView);

                        if (size.HasValue)
                        {
                            pointView._setLegendSize(size);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Follows the same per-point pattern as ApplySize, but for lightness, with its own
        /// legend-type check. A null lightness leaves the point view untouched.
        /// </summary>
        private void ApplyLightness(IPlotAreaDefinition2 definition, IParallelPlotView plotView, ILightnessLegend legend)
        {
            if (LegendTypeChecker._isType(legend, (LegendType)ChartDataLoader.GetIntValue(27)))
            {
                var seriesViews = plotView._getParallelSeriesViews();

                for (var seriesIndex = ChartDataLoader.GetIntValue(0); seriesIndex < seriesViews.Length; seriesIndex += ChartDataLoader.GetIntValue(1))
                {
                    var pointViews = seriesViews[seriesIndex]._getParallelPointViews();

                    for (var pointIndex = ChartDataLoader.GetIntValue(0); pointIndex < pointViews.Length; pointIndex += ChartDataLoader.GetIntValue(1))
                    {
                        var pointView = pointViews[pointIndex];
                        var lightness = legend._getLightnessByPoint(pointView);

                        if (lightness.HasValue)
                        {
                            pointView._setLegendLightness(lightness);
                        }
                    }
                }
            }
        }
    }
}
