/*
 * A symbol definition names its symbol type and creates an ISymbol for a rectangle and a style,
 * with size and layout optional; its builder takes no arguments.
 */
using GrapeCity.DataVisualization.Chart;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    interface ISymbolDefinition
    {
        string SymbolType { get; }
        ISymbol createSymbol(IRectangle rectangle, IStyle2 style, double? size = null, SymbolLayout? layout = null);
    }
    interface ISymbolDefinitionBuilder : IInterfaceQuery
    {
        ISymbolDefinition buildSymbolDefinition();
    }
}
