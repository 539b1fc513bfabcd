/*
 * Extends ILegendSymbolStyleBuilder2 with a method that builds a legend symbol's text style for a
 * render state.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface ILegendSymbolStyleBuilder : ILegendSymbolStyleBuilder2
    {
        IStyle2 _buildLegendSymbolTextStyle(ILegendSymbol symbol, IRenderState state);
    }
}
