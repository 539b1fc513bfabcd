/*
 * Legend definition for a plain data field, produced by FieldEncodingLegendBuilder. Color, Shape
 * and BackgroundColor legends get a SymbolDefinitionHolder as their data model, and any other
 * legend type yields null.
 */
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
            if (_legendType == LegendType.Color)
            {
                return new SymbolDefinitionHolder(this);
            }
            if (_legendType == LegendType.Shape)
            {
                return new SymbolDefinitionHolder(this);
            }
            if (_legendType == LegendType.BackgroundColor)
            {
                return new SymbolDefinitionHolder(this);
            }
            // Reached for Size or Lightness, which FieldEncodingLegendBuilder never passes to this
            // class.
            return null;
        }
    }
}
