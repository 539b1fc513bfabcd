/*
 * Builds the style for drawing a legend symbol in layers, each able to override the last. It
 * starts from an empty style, takes fill and stroke from the symbol's colour builder, and applies
 * the chart configuration's style option. It then combines the symbol's data-point, selected and
 * unselected options with the styles of related point views. Series legends apply only background
 * colours and return early. Other legends apply full data-point or symbol styles, then selection
 * styles, then the filtered-out style.
 */
using GrapeCity.DataVisualization.Options;
using System.Runtime.CompilerServices;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
#pragma warning disable CS1591
    internal class LegendSymbolStyleBuilder : ILegendSymbolStyleBuilder2
    {
        static ILegendSymbolStyleBuilder2 _defaultBuilder;
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static ILegendSymbolStyleBuilder2 _defaultLegendSymbolStyleBuilder()
        {
            if (_defaultBuilder == null)
            {
                _defaultBuilder = new LegendSymbolStyleBuilder();
            }

            return _defaultBuilder;
        }

        public IStyle2 _buildLegendSymbolStyle(ILegendSymbol args,
            IRenderState cr,
            bool forSeries)
        {
            // All arguments null gives a blank style for the layers below to fill in.
            var style = StyleBuilder._buildStyle(null, null, null, null, null, null, null);

            var legendSymbolColor = args._colorBuilder._buildLegendSymbolColor(args);
            // Fill and stroke share one colour, so a symbol drawn with either matches the item
            // colour.
            if (legendSymbolColor != null)
            {
                style.Fill = legendSymbolColor;
                style.stroke = legendSymbolColor;
            }

            // The chart-wide style option comes after the colour, so its settings take precedence
            // over it.
            ChartOptionConverter._applyStyleOption(style, args._legendItemView()._getLegendView()._getPlotAreaView()._getDefinition()._getDvConfigOption().style);

            var items = args._getDataPointStyleOption();
            var selectedItems = args._getSelectedStyle();
            var normalItems = args._getUnselectedStyle();

            // Related point views' styles are combined into the option objects read by every later
            // step.
            var relatedStyle = LegendTypeChecker._getRelatedPointViewsStyle(args);
            StyleOptionMerger._mergeDataPointStyleOption(items, relatedStyle);

            var relatedSelectedStyle = LegendTypeChecker._getRelatedPointViewsSelectedStyle(args);
            StyleOptionMerger._mergeSelectionStyleOption(selectedItems, relatedSelectedStyle);

            var relatedUnselectedStyle = LegendTypeChecker._getRelatedPointViewsUnselectedStyle(args);
            StyleOptionMerger._mergeSelectionStyleOption(normalItems, relatedUnselectedStyle);

            // Series legends get only the background colour from these options. They return here,
            // so the filtered-out style below is never applied to them.
            if (LegendTypeChecker._isType(args._legendItemView().Data._legend, GrapeCity.DataVisualization.Options.LegendType.Series))
            {
                ChartOptionConverter._applyBackgroundColorOption(style, items);

                // Selection styling applies only while something in the plot area is selected.
                if (cr.hasSelectionInPlotArea)
                {
                    if (args._legendItemView()._isSelected())
                    {
                        ChartOptionConverter._applyBackgroundColorOption(style, selectedItems);
                    }
                    else
                    {
                        // An unselected item with no related models keeps its normal style instead
                        // of the unselected style.
                        if (args._legendItemView().relatedModels().Count > 0)
                        {
                            ChartOptionConverter._applyBackgroundColorOption(style, normalItems);
                        }
                    }
                }

                return style;
            }

            // forSeries picks the symbol-specific variant of the data-point style.
            if (forSeries)
            {
                ChartOptionConverter._applyDataPointSymbolStyleOption(style, items);
            }
            else
            {
                ChartOptionConverter._applyDataPointStyleOption(style, items);
            }

            // Same selection rule as for series legends, but applying full point styles with the
            // forSeries choice.
            if (cr.hasSelectionInPlotArea)
            {
                if (args._legendItemView()._isSelected())
                {
                    if (forSeries)
                    {
                        ChartOptionConverter._applyDataPointSymbolStyleOption(style, selectedItems);
                    }
                    else
                    {
                        ChartOptionConverter._applyDataPointStyleOption(style, selectedItems);
                    }
                }
                else
                {
                    if (args._legendItemView().relatedModels().Count > 0)
                    {
                        if (forSeries)
                        {
                            ChartOptionConverter._applyDataPointSymbolStyleOption(style, normalItems);
                        }
                        else
                        {
                            ChartOptionConverter._applyDataPointStyleOption(style, normalItems);
                        }
                    }
                }
            }

            var item = args._legendItemView();
            // The filtered-out style is applied last, so it overrides every earlier layer for
            // filtered items.
            if (item.Data._filtered)
            {
                StyleBuilder._applyStyle(style, item._filteredOutSymbolStyle);
            }

            return style;
        }
    }
}
