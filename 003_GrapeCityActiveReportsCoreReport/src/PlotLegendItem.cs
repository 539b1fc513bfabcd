/*
 * Immutable record of one legend spec: a plot definition, a legend type, and the option
 * LegendItemBuilder2 assigned to that pair, which _findLegendOption returns.
 */
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class PlotLegendItem : ILegendSpec
    {
        public PlotLegendItem(IPlotDefinition2 plotDefinition, LegendType legendType, LegendOption3 option)
        {
            PlotDefinition = plotDefinition;
            LegendType = legendType;
            Option = option;
        }

        public IPlotDefinition2 PlotDefinition { get; private set; }

        public LegendType LegendType { get; private set; }

        public LegendOption3 Option { get; private set; }
    }
}
