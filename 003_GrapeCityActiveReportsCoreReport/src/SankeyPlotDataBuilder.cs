/*
 * Creates and initializes Sankey plot data for definitions that implement ISankeyPlotDataModel,
 * and returns null for any other definition. Subclasses supply the concrete data type through
 * CreatePlotData.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal abstract class SankeyPlotDataBuilder : IPlotDataBuilder
    {
        public IPlotData _buildPlotData(IPlotDefinition2 definition, IDataSource dataSource)
        {
            if (definition is ISankeyPlotDataModel)
            {
                var plotData = this.CreatePlotData(definition, dataSource);
                // Flows are filled here, so callers receive data that is ready to use.
                plotData._initialize();
                return plotData;
            }
            return null;
        }
        
        protected abstract IPlotData CreatePlotData(IPlotDefinition2 _definition, IDataSource _dataSource);
    }
}
