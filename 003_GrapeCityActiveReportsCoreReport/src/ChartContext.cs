/*
 * Legend model over PointLegendItem entries built from two legends by ChartItemListBase, with a
 * settable symbol definition enumerator and its own descriptor list.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class ChartContext : ChartItemListBase<PointLegendItem>
    {
        public ChartContext(ILegend from, ILegend to) : base(from, to)
        {
        }

        public ISymbolDefinitionEnumerator __symbolDefinitionIterator { get; set; }

        public System.Collections.Generic.List<ILegendDescriptor> _definitions { get; } = new System.Collections.Generic.List<ILegendDescriptor>();
    }
}
