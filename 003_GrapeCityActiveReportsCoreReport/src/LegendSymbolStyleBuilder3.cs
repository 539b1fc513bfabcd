/*
 * Builds the style for one legend symbol. It starts from an empty style, fills and strokes it with
 * the resolved color, then layers plot-area, data-point, selection and filtered-out styles in a
 * fixed order, so later layers overwrite earlier ones. The isSymbolStyle flag chooses between
 * symbol-specific and general data-point style application. It also decides whether a related
 * series color may replace the color builder's result.
 */
using System.Runtime.CompilerServices;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class LegendSymbolStyleBuilder3 : ILegendSymbolStyleBuilder2
    {
        private static ILegendSymbolStyleBuilder2 _legendSymbolStyleBuilder_bm;

        /// <summary>
        /// The lock covers the null check and creation, so concurrent first calls get the same
        /// instance.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static ILegendSymbolStyleBuilder2 _legendSymbolStyleBuilder()
        {
            if (_legendSymbolStyleBuilder_bm == null)
            {
                _legendSymbolStyleBuilder_bm = new LegendSymbolStyleBuilder3();
            }

            return _legendSymbolStyleBuilder_bm;
        }

        public IStyle2 _buildLegendSymbolStyle(ILegendSymbol buildParam, IRenderState legendParam, bool isSymbolStyle)
        {
            double? noValue = null;
            // All-null arguments yield a style with no preset values, so only the steps below
            // determine its properties.
            IStyle2 styleToReturn = StyleBuilder._buildStyle(noValue, null, noValue, null, noValue, null, default(bool?));
            IColor color = buildParam._colorBuilder._buildLegendSymbolColor(buildParam);

            // For non-symbol styles, a related series view color, when present, replaces the
            // builder's color for both fill and stroke.
            if (!isSymbolStyle)
            {
                var seriesColor = LegendTypeChecker._getRelatedSeriesViewColor(buildParam);

                if (seriesColor != null)
                {
                    color = seriesColor;
                }
            }

            if (color != null)
            {
                styleToReturn.Fill = color;
                styleToReturn.stroke = color;
            }

            // The plot area's configured style is applied after the color, so any color it sets
            // overrides the symbol color.
            ChartOptionConverter._applyStyleOption(styleToReturn, buildParam._legendItemView()._getLegendView()._getPlotAreaView()._getDefinition()._getDvConfigOption().style);

            // Each of the three options is merged with the matching style gathered from related
            // point views before being applied below.
            var dataPointStyle = buildParam._getDataPointStyleOption();
            var relatedPointStyle = LegendTypeChecker._getRelatedPointViewsStyle(buildParam);
            StyleOptionMerger._mergeDataPointStyleOption(dataPointStyle, relatedPointStyle);

            var selectedStyle = buildParam._getSelectedStyle();
            var relatedSelectedStyle = LegendTypeChecker._getRelatedPointViewsSelectedStyle(buildParam);
            StyleOptionMerger._mergeSelectionStyleOption(selectedStyle, relatedSelectedStyle);

            var unselectedStyle = buildParam._getUnselectedStyle();
            var relatedUnselectedStyle = LegendTypeChecker._getRelatedPointViewsUnselectedStyle(buildParam);
            StyleOptionMerger._mergeSelectionStyleOption(unselectedStyle, relatedUnselectedStyle);

            if (isSymbolStyle)
            {
                ChartOptionConverter._applyDataPointSymbolStyleOption(styleToReturn, dataPointStyle);
            }
            else
            {
                ChartOptionConverter._applyDataPointStyleOption(styleToReturn, dataPointStyle);
            }

            // Selection styling applies only when the plot area has a selection. A selected item
            // gets the selected style. An unselected item gets the unselected style only if its
            // related-model count passes the check. Without any selection in the plot area,
            // neither style is applied.
            if (legendParam.hasSelectionInPlotArea)
            {
                if (buildParam._legendItemView()._isSelected())
                {
                    if (isSymbolStyle)
                    {
                        ChartOptionConverter._applyDataPointSymbolStyleOption(styleToReturn, selectedStyle);
                    }
                    else
                    {
                        ChartOptionConverter._applyDataPointStyleOption(styleToReturn, selectedStyle);
                    }
                }
                else if (buildParam._legendItemView().relatedModels().Count > ChartDataLoader.GetIntValue(0))
                {
                    if (isSymbolStyle)
                    {
                        ChartOptionConverter._applyDataPointSymbolStyleOption(styleToReturn, unselectedStyle);
                    }
                    else
                    {
                        ChartOptionConverter._applyDataPointStyleOption(styleToReturn, unselectedStyle);
                    }
                }
            }

            var legendItemView = buildParam._legendItemView();

            // Applied last, so a filtered-out item's symbol style overrides every earlier layer.
            if (legendItemView.Data._filtered)
            {
                StyleBuilder._applyStyle(styleToReturn, legendItemView._filteredOutSymbolStyle);
            }

            return styleToReturn;
        }
    }
}
