/*
 * Extends ILegendSymbolStyleBuilder2 with a method that builds a legend symbol's line style for a
 * render state.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface ILineLegendSymbolStyleBuilder : ILegendSymbolStyleBuilder2
    {
        IStyle2 _buildLegendSymbolLineStyle(ILegendSymbol symbol, IRenderState state);
    }
}
