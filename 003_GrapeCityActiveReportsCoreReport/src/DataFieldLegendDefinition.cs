using GrapeCity.DataVisualization.Options;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{    
    internal class DataFieldLegendDefinition : FieldLegendBase<IDataFieldDefinition>
    {        
        public DataFieldLegendDefinition(IPlotDefinition2 plotDefinition, LegendType legendType, IDataFieldDefinition fieldDefinition, Aggregate aggregate, ISortDefinition sortDefinition) : 
          base(plotDefinition, legendType, GrapeCity.DataVisualization.Chart.LegendVisualType.b, fieldDefinition, aggregate, sortDefinition)
        {
        }

        public override ILegend _createDataModel()
        {
            if (_legendType == LegendType.a)
            {
                return new SymbolDefinitionHolder(this);
            }
            if (_legendType == LegendType.d)
            {
                return new SymbolDefinitionHolder(this);
            }
            if (_legendType == LegendType.v)
            {
                return new SymbolDefinitionHolder(this);
            }
            return null;
        }
    }
}
