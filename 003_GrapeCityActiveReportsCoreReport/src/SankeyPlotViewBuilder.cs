/*
 * Creates the Sankey plot view when the plot definition supports both Sankey interfaces, and
 * passes the layout data on as the flow collection.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends {
    
    internal class SankeyPlotViewBuilder : IPlotViewBuilder {
        
        public static readonly SankeyPlotViewBuilder _defaultBuilder = new SankeyPlotViewBuilder();
        
        public IPlotViewBase _buildPlotView(IPlotAreaView definition, IPlotDefinition2 reportItemPlotDefinition, IPlotData layoutContext) {
            // The plot definition must implement both the data model and the XY definition
            // interfaces.
            if (reportItemPlotDefinition is ISankeyPlotDataModel && reportItemPlotDefinition is ISankeyXyPlotDefinition) {
                ISankeyXyPlotDefinition _plotDefinition = reportItemPlotDefinition as ISankeyXyPlotDefinition;
                return new SankeyPlotView<IPlotAreaView>(definition, _plotDefinition, layoutContext as ISankeyFlowCollection);
            }

            // Any other definition yields null rather than a view.
            return null;
        }
    }
    
}
