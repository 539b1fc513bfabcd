/*
 * Read-only legend settings: a no-overlap flag, an optional SjsLegendPosition that may be null,
 * and the symbol size.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface ILegendOptions
    {
        bool showLegendWithoutOverlappingChart { get; }

        GrapeCity.DataVisualization.Options.SjsLegendPosition? excelPosition { get; }

        ISymbolSize symbolSize { get; }
    }
}
