/*
 * Pushes legend settings onto chart point and series views, and builds the style used to draw
 * legend symbols. LegendStyleApplier picks one branch by the kind of legend. Item legends copy
 * color, shape, size or lightness from each legend item to the point views mapped to it. Size,
 * lightness and linear color legends walk every group, series and point of the related cartesian
 * plot views and compute a value for each point. If the legend then exposes a color iterator,
 * LegendColorAssigner colors the series that still have no color, giving one color to each series
 * identity. CartesianAreaLegendSymbolStyleBuilder is a shared instance that layers base,
 * data-point, selection, filter and alternate styles onto a symbol's style.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends {
    using GrapeCity.DataVisualization.Options;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.CompilerServices;

    internal class LegendStyleApplier : ILegendAdopter {
        public void _apply(IPlotView2 plotView, ILegend legend) {
            // The branches are checked in order and only one runs, so a legend that matches an
            // earlier interface never reaches the later ones. The color-iterator step below runs
            // after whichever branch ran, or after none.
            if (legend is ILegendDataPointsMapHost)
                ApplyItemStyles(legend as ILegendDataPointsMapHost);
            else if (legend is ISizeLegend) {
                var sizeLegend = legend as ISizeLegend;

                // Only cartesian views among the related views are styled; views of any other kind
                // are skipped without notice.
                foreach (var view in sizeLegend._findRelatedPlotViews(plotView)) {
                    if (view is ICartesianPlotView) {
                        ApplySizeLegend(plotView._getDefinition(), view as ICartesianPlotView, sizeLegend);
                    }
                }
            }
            else if (legend is ILightnessLegend) {
                var lightnessLegend = legend as ILightnessLegend;
                foreach (var view in legend._findRelatedPlotViews(plotView)) {
                    if (view is ICartesianPlotView) {
                        ApplyLightnessLegend(plotView._getDefinition(), view as ICartesianPlotView, lightnessLegend);
                    }
                }
            }
            else if (legend is ILinearColorLegend) {
                var colorLegend = legend as ILinearColorLegend;
                foreach (var view in colorLegend._findRelatedPlotViews(plotView)) {
                    if (view is ICartesianPlotView) {
                        ApplyColorLegend(plotView._getDefinition(), view as ICartesianPlotView, colorLegend);
                    }
                }
            }
            // The host interface is looked up by an encoded name instead of a type test. A null
            // result, or a null iterator, means no automatic series coloring.
            var colorHost = legend.queryInterface(TextResources.DecodeText("九鞿⑥㈰꼸瞺㺼栾栠禢饤", 58969)) as IColorIteratorBuilderHost;
            if (colorHost != null) {
                var colorIterator = colorHost._getColorIterator(plotView);
                if (colorIterator != null) {
                    // A new assigner is built on each call, so the memory of which identity got
                    // which color lasts only for this call.
                    new LegendColorAssigner(colorIterator)._apply(legend._findRelatedPlotViews(plotView));
                }
            }
        }

        /// <summary>
        /// The four flags are computed once, before the loop. A legend can match several types at
        /// once, so a single item may set color, shape, size and background color on the same
        /// point.
        /// </summary>
        private void ApplyItemStyles(ILegendDataPointsMapHost legend) {
            var applyColor = LegendTypeChecker._isType(legend, LegendType.Color);
            var applyShape = LegendTypeChecker._isType(legend, LegendType.Shape);
            var applySize = LegendTypeChecker._isType(legend, LegendType.Size);
            var applyLightness = LegendTypeChecker._isType(legend, LegendType.Lightness);

            foreach (var item in legend._items()) {
                // Items of any other class are skipped, as are items whose data point key has no
                // list in the map.
                if (item is SortableLegendItem) {
                    var list = legend._dataPointKeysMap._get((item as SortableLegendItem)._dataPointKey());
                    if (list != null) {
                        foreach (var dataPointView in list) {
                            if (applyColor)
                                dataPointView._setLegendColor((item as SortableLegendItem)._color());
                            if (applyShape)
                                dataPointView._setLegendShape((item as SortableLegendItem)._shape);
                            if (applySize)
                                dataPointView._setLegendSize((item as SortableLegendItem).Size);
                            if (applyLightness)
                                dataPointView._setLegendBackgroundColor((item as SortableLegendItem)._color());
                        }
                    }
                }
            }
        }

        private void ApplyColorLegend(IPlotAreaDefinition2 definition, ICartesianPlotView plotView, ILinearColorLegend legend) {
            // The gradient scale is set on every series model even when the definition is not
            // numeric. In that case no point colors are set.
            if (LegendTypeChecker._isType(legend, LegendType.Color))
                plotView._traverseCartesianGroupView<IEventState>((ICartesianGroupView groupView, IEventState _) => {
                    groupView._traverseCartesianSeriesView<IEventState>((ICartesianSeriesView seriesView, IEventState __) => {
                        // Because the series now has a gradient scale,
                        // LegendColorAssigner.VisitSeries will skip it later in _apply, so it gets
                        // no iterator color.
                        seriesView._getCartesianSeriesDataModel()._setGradientColorScale(legend._linearScale());
                        foreach (var pointView in seriesView._getCartesianPointViews()) {
                            if (legend._getDefinition() is INumericFieldDefinition) {
                                var fieldDefinition = legend._getDefinition() as INumericFieldDefinition;
                                // The aggregate may be null. It is passed to the color provider as
                                // it is, and a null color falls back to the legend's per-point
                                // color.
                                var value = (double?)pointView._getAggregateValue(fieldDefinition._getFieldDefinition()._dataField, fieldDefinition._aggregate);
                                var color = legend._getColorProvider()._colorWithValue((AggregateValue)value);
                                if (color == null) {
                                    color = legend._getColorByPoint(pointView);
                                }
                                pointView._setLegendColor(color);
                            }
                        }
                    }, null);
                }, null);
        }

        private void ApplySizeLegend(IPlotAreaDefinition2 definition, ICartesianPlotView plotView, ISizeLegend legend) {
            if (LegendTypeChecker._isType(legend, LegendType.Size))
                plotView._traverseCartesianGroupView<IEventState>((ICartesianGroupView groupView, IEventState _) => {
                    groupView._traverseCartesianSeriesView<IEventState>((ICartesianSeriesView seriesView, IEventState __) => {
                        foreach (var pointView in seriesView._getCartesianPointViews()) {
                            // Points for which the legend gives no size keep their existing size.
                            var size = legend._getSizeByPoint(pointView);
                            if (size.HasValue == true)
                                pointView._setLegendSize(size);
                        }
                    }, null);
                }, null);
        }

        private void ApplyLightnessLegend(IPlotAreaDefinition2 definition, ICartesianPlotView plotView, ILightnessLegend legend) {
            if (LegendTypeChecker._isType(legend, LegendType.Lightness))
                plotView._traverseCartesianGroupView<IEventState>((ICartesianGroupView groupView, IEventState _) => {
                    groupView._traverseCartesianSeriesView<IEventState>((ICartesianSeriesView seriesView, IEventState __) => {
                        foreach (var pointView in seriesView._getCartesianPointViews()) {
                            // As with size, a missing lightness leaves the point unchanged.
                            var lightness = legend._getLightnessByPoint(pointView);
                            if (lightness.HasValue == true)
                                pointView._setLegendLightness(lightness);
                        }
                    }, null);
                }, null);
        }
    }

    internal class LegendColorAssigner {
        /// <summary>
        /// Maps series identity content to its color, so series with equal identity in different
        /// groups or plot views share one color.
        /// </summary>
        private readonly IValueStore<string, IColor> _colors;
        private readonly IColorIterator _colorIterator;

        public LegendColorAssigner(IColorIterator colorIterator) {
            _colors = new IValueStore<string, IColor>();
            _colorIterator = colorIterator;
        }

        public void _apply(List<IPlotViewBase> plotViews) {
            foreach (var item in plotViews) {
                if (item is ICartesianPlotView)
                    (item as ICartesianPlotView)._traverseCartesianGroupView<IEventState>(VisitGroup, null);
            }
        }

        private IColor NextColor() {
            return _colorIterator.Next(true);
        }

        private void VisitGroup(ICartesianGroupView groupView, IEventState state) {
            groupView._traverseCartesianSeriesView<IEventState>(VisitSeries, null);
        }

        private void VisitSeries(ICartesianSeriesView seriesView, IEventState state) {
            // Only series that have points, no explicit color and no gradient scale take a color.
            // Empty series therefore do not use up an iterator color.
            if (seriesView._getCartesianSeriesDataModel()._points().Count != 0 && seriesView.color == null && seriesView._getCartesianSeriesDataModel()._getGradientColorScale() == null) {
                var identity = seriesView._getIdentityContent();
                var color = _colors._get(identity);
                // Example: series visited as A, B, A. A takes the first color and B the second,
                // and the second A reuses the stored color. The iterator advances only twice.
                if (color == null) {
                    color = NextColor();
                    _colors._set(identity, color);
                }
                seriesView.color = color;
            }
        }
    }

    internal class CartesianAreaLegendSymbolStyleBuilder : ILegendSymbolStyleBuilder2 {
        private static CartesianAreaLegendSymbolStyleBuilder _instance;

        /// <summary>
        /// Synchronized locks on the type, so concurrent first calls create only one instance.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static CartesianAreaLegendSymbolStyleBuilder _cartesianAreaLegendSymbolStyleBuilder() {
            if (_instance == null) {
                _instance = new CartesianAreaLegendSymbolStyleBuilder();
            }

            return _instance;
        }

        /// <summary>
        /// Returns the configured alternate style only when an alternate style is set, the item is
        /// a SortableLegendItem with at least one related point, and no related range point has
        /// from &lt;= to. Non-cartesian points and non-range points never block it.
        /// </summary>
        private IMarkerStyle GetAltStyle(ILegendSymbol symbol) {
            var altStyle = symbol._legendItemView()._getLegendView()._getDefinition()._getPlotDefinition()._plotConfigOption.altStyle;
            if (altStyle == null)
                return null;
            var data = symbol._legendItemView().Data;
            if (data is SortableLegendItem) {
                var pointViews = (data as SortableLegendItem)._getRelatedPointViews();
                if (pointViews.Count == 0)
                    return null;
                foreach (var dataPointView in pointViews) {
                    if (dataPointView is ICartesianPointView) {
                        var pointView = (dataPointView as ICartesianPointView);
                        if (pointView._isRangePointView()) {
                            var displayValue = pointView._getDisplayValue();
                            var previous = displayValue.previous;
                            // A missing bound counts as 0. For example, previous null and value 2
                            // gives 0 <= 2, so the result is null. Previous 5 and value 3 gives 5
                            // > 3, so this point does not block the alternate style.
                            var from = previous != null ? (double)previous : 0;
                            var to = displayValue.value != null ? (double)displayValue.value : 0;
                            if (from <= to)
                                return null;
                        }
                    }
                }
                return altStyle;
            }

            return null;
        }

        public IStyle2 _buildLegendSymbolStyle(ILegendSymbol symbol, IRenderState state, bool isSymbol) {
            // The style starts empty. The symbol's built color, when present, sets both fill and
            // stroke.
            IStyle2 style = StyleBuilder._buildStyle(null, null, null, null, null, null, null);
            var color = symbol._colorBuilder._buildLegendSymbolColor(symbol);
            if (color != null) {
                style.Fill = color;
                style.stroke = color;
            }

            // The chart-wide style option is applied before the point-level options, so the
            // point-level options applied later override it.
            ChartOptionConverter._applyStyleOption(style, symbol._legendItemView()._getLegendView()._getPlotAreaView()._getDefinition()._getDvConfigOption().style);
            var pointStyle = symbol._getDataPointStyleOption();
            var selectedStyle = symbol._getSelectedStyle();
            var unselectedStyle = symbol._getUnselectedStyle();
            var relatedStyle = LegendTypeChecker._getRelatedPointViewsStyle(symbol);
            var relatedSelectedStyle = LegendTypeChecker._getRelatedPointViewsSelectedStyle(symbol);
            var relatedUnselectedStyle = LegendTypeChecker._getRelatedPointViewsUnselectedStyle(symbol);
            // The related point views' styles are merged into the symbol's own options before any
            // of them are applied.
            StyleOptionMerger._mergeDataPointStyleOption(pointStyle, relatedStyle);
            StyleOptionMerger._mergeSelectionStyleOption(selectedStyle, relatedSelectedStyle);
            StyleOptionMerger._mergeSelectionStyleOption(unselectedStyle, relatedUnselectedStyle);
            // Lightness legends take only background colors from these options and return early,
            // skipping the filtered-out style and the alternate style.
            if (LegendTypeChecker._isType(symbol._legendItemView().Data._legend, LegendType.Lightness)) {
                ChartOptionConverter._applyBackgroundColorOption(style, pointStyle);
                // Selection styles apply only while something in the plot area is selected. A
                // selected item gets the selected style, and an unselected item with related
                // models gets the unselected style. An item with no related models keeps its base
                // look.
                if (state.hasSelectionInPlotArea) {
                    if (symbol._legendItemView()._isSelected())
                        ChartOptionConverter._applyBackgroundColorOption(style, selectedStyle);
                    else if (symbol._legendItemView().relatedModels().Count > 0)
                        ChartOptionConverter._applyBackgroundColorOption(style, unselectedStyle);
                }
                return style;
            } else {
                // isSymbol decides whether the symbol-specific or the full data-point form of each
                // option is applied.
                if (isSymbol)
                    ChartOptionConverter._applyDataPointSymbolStyleOption(style, pointStyle);
                else
                    ChartOptionConverter._applyDataPointStyleOption(style, pointStyle);
                if (state.hasSelectionInPlotArea) {
                    if (symbol._legendItemView()._isSelected()) {
                        if (isSymbol)
                            ChartOptionConverter._applyDataPointSymbolStyleOption(style, selectedStyle);
                        else
                            ChartOptionConverter._applyDataPointStyleOption(style, selectedStyle);
                    } else if (symbol._legendItemView().relatedModels().Count > 0) {
                        if (isSymbol)
                            ChartOptionConverter._applyDataPointSymbolStyleOption(style, unselectedStyle);
                        else
                            ChartOptionConverter._applyDataPointStyleOption(style, unselectedStyle);
                    }
                }

                var itemView = symbol._legendItemView();
                // The filtered-out style is applied after the selection styles, so for filtered
                // items it overrides them.
                if (itemView.Data._filtered)
                    StyleBuilder._applyStyle(style, itemView._filteredOutSymbolStyle);
                // The alternate style is applied last and only for non-symbol drawing.
                if (!isSymbol)
                    ChartOptionConverter._applyDataPointStyleOption(style, GetAltStyle(symbol));
            }
            return style;
        }
    }
}
