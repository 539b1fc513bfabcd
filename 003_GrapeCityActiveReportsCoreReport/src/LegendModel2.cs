/*
 * Range legend model: a ChartItemListBase of RangeLegendItem entries built from two legends.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class LegendModel2 : ChartItemListBase<RangeLegendItem>
    {
        public LegendModel2(ILegend from, ILegend to) : base(from, to)
        {
        }
    }
}
