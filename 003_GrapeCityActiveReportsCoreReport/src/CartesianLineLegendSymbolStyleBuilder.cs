/*
 * Builds the stroke style for cartesian line legend symbols by layering settings on an empty
 * style: a base colour, the plot area's configured style, the data point style combined with
 * related point views, then the selected or unselected style during a selection, and last the
 * filtered-out style. One lazily created instance is shared.
 */
using GrapeCity.DataVisualization.Options;
using System.Runtime.CompilerServices;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    class CartesianLineLegendSymbolStyleBuilder : LegendSymbolStyleBuilder, ILineLegendSymbolStyleBuilder
    {
        static private ILineLegendSymbolStyleBuilder instance;
        [MethodImpl(MethodImplOptions.Synchronized)]
        static public ILineLegendSymbolStyleBuilder _cartesianLineLegendSymbolStyleBuilder()
        {
            if (instance == null)
            {
                instance = new CartesianLineLegendSymbolStyleBuilder();
            }
            return instance;
        }

        public IStyle2 _buildLegendSymbolLineStyle(ILegendSymbol symbol, IRenderState state)
        {
            IStyle2 style = null;
            IColor strokeColor = null;
            IColor seriesColor = null;

            style = StyleBuilder._buildStyle(null, null, null, null, null, null, null);
            // Starts from the default colour builder rather than the symbol's own one; a non-null
            // related series colour then replaces it.
            strokeColor = LegendSymbolColorBuilder._defaultLegendSymbolColorBuilder()._buildLegendSymbolColor(symbol);
            seriesColor = LegendTypeChecker._getRelatedSeriesViewColor(symbol);

            if (seriesColor != null)
            {
                strokeColor = seriesColor;
            }

            if (strokeColor != null)
            {
                style.stroke = strokeColor;
            }

            ChartOptionConverter._applyStyleOption(style, symbol._legendItemView()._getLegendView()._getPlotAreaView()._getDefinition()._getDvConfigOption().style);

            IMarkerStyle dataPointStyle = symbol._getDataPointStyleOption();
            IMarkerStyle relatedPointStyle = LegendTypeChecker._getRelatedPointViewsStyle(symbol);
            ISelectionStyleOption selectedStyle = symbol._getSelectedStyle();
            ISelectionStyleOption relatedSelectedStyle = LegendTypeChecker._getRelatedPointViewsSelectedStyle(symbol);
            ISelectionStyleOption unselectedStyle = symbol._getUnselectedStyle();
            ISelectionStyleOption relatedUnselectedStyle = LegendTypeChecker._getRelatedPointViewsUnselectedStyle(symbol);

            // The symbol's own options are merged with those of related point views before being
            // applied.
            StyleOptionMerger._mergeDataPointStyleOption(dataPointStyle, relatedPointStyle);
            StyleOptionMerger._mergeSelectionStyleOption(selectedStyle, relatedSelectedStyle);
            StyleOptionMerger._mergeSelectionStyleOption(unselectedStyle, relatedUnselectedStyle);

            ChartOptionConverter._applyDataPointStyleOption(style, dataPointStyle);

            // With a selection in the plot area, the selected item takes the selected style, other
            // items linked to models take the unselected style, and items with no related models
            // keep their normal look.
            if (state.hasSelectionInPlotArea)
            {
                if (symbol._legendItemView()._isSelected())
                {
                    ChartOptionConverter._applyDataPointStyleOption(style, selectedStyle);
                }
                else if (symbol._legendItemView().relatedModels().Count > 0)
                {
                    ChartOptionConverter._applyDataPointStyleOption(style, unselectedStyle);
                }
            }

            var itemView = symbol._legendItemView();
            // Applied last so the filtered-out look overrides every earlier layer.
            if (itemView.Data._filtered)
            {
                StyleBuilder._applyStyle(style, itemView._filteredOutSymbolStyle);
            }

            return style;
        }
    }
}
