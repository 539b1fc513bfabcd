/*
 * Picks the colour for a legend symbol, with one builder instance shared lazily. The legend view's
 * icon colour, when set, overrides the item's data colour. If both are null, the chart's default
 * style colour is used.
 */
using System.Runtime.CompilerServices;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
#pragma warning disable CS1591
    internal class LegendSymbolColorBuilder : ILegendSymbolColorBuilder
    {
        static ILegendSymbolColorBuilder _defaultBuilder;
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static ILegendSymbolColorBuilder _defaultLegendSymbolColorBuilder()
        {
            if (_defaultBuilder == null)
            {
                _defaultBuilder = new LegendSymbolColorBuilder();
            }

            return _defaultBuilder;
        }

        public IColor _buildLegendSymbolColor(ILegendSymbol args)
        {
            ILegendItemView itemView = args._legendItemView();
            IColor legendSymbolColor = itemView.Data._color();
            // Example: with data colour red and icon colour blue, the result is blue; with no icon
            // colour, red; with neither, the default colour.
            if (itemView._getLegendView()._iconColor() != null)
            {
                legendSymbolColor = itemView._getLegendView()._iconColor();
            }

            if (legendSymbolColor == null)
            {
                legendSymbolColor = ChartColor._defaultStyleColor();
            }

            return legendSymbolColor;
        }
    }
}
