/*
 * Legend item that sets the given symbol right after the base constructor has received the legend,
 * text and formatter.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class LegendSymbolItem : LegendItemBase
    {
        public LegendSymbolItem(IItemizedLegend legend, ILegendSymbol symbol, string text, IFormatter formatter) : base(legend, text, formatter)
        {
            _setSymbol(symbol);
        }
    }
}
