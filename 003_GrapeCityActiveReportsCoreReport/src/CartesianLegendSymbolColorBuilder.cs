/*
 * Picks the colour for cartesian legend symbols by layering sources in rising priority: a colour
 * shared by all items, the item's own data colour, the legend view's icon colour, and the default
 * style colour when none is set. One lazily created instance is shared by the area and point
 * symbols.
 */
using GrapeCity.DataVisualization.Options;
using System.Runtime.CompilerServices;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    class CartesianLegendSymbolColorBuilder : ILegendSymbolColorBuilder
    {
        static private ILegendSymbolColorBuilder instance;
        /// <summary>
        /// Synchronized makes concurrent first calls run one at a time, so only one instance is
        /// created.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        static public ILegendSymbolColorBuilder _cartesianLegendSymbolColorBuilder()
        {
            if (instance == null)
            {
                instance = new CartesianLegendSymbolColorBuilder();
            }
            return instance;
        }

        private bool AllItemsHaveSameColor(ILegendItemView itemView)
        {
            var legend = itemView.Data._legend as IItemizedLegend;
            if (legend != null)
            {
                // True only when every item's symbol implements ISameColorLegendSymbol and reports
                // a non-null same colour; a legend that is not itemized gives false.
                return !ArrayExtensions.AnyMatch(ArrayExtensions.Map(legend._items(), item => item._getSymbol() as ISameColorLegendSymbol), symbol => symbol == null || symbol._sameColor() == null);
            }
            else
            {
                return false;
            }
        }

        public IColor _buildLegendSymbolColor(ILegendSymbol symbol)
        {
            IColor color = null;

            var sameColorSymbol = symbol as ISameColorLegendSymbol;
            var itemView = symbol._legendItemView();

            // The shared colour is used only for Shape legends that are not also Area legends.
            if (LegendTypeChecker._isType(itemView.Data._legend, LegendType.Shape))
            {
                if (!LegendTypeChecker._isType(itemView.Data._legend, LegendType.Area))
                {
                    if (AllItemsHaveSameColor(itemView))
                    {
                        color = sameColorSymbol._sameColor();
                    }
                }
            }

            // Each later non-null source overwrites the earlier one, so an item colour of red with
            // an icon colour of blue ends as blue.
            if (itemView.Data._color() != null)
            {
                color = itemView.Data._color();
            }

            if (itemView._getLegendView()._iconColor() != null)
            {
                color = itemView._getLegendView()._iconColor();
            }

            if (color == null)
            {
                color = ChartColor._defaultStyleColor();
            }

            return color;
        }
    }
}
