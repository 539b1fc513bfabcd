/*
 * The category encoding of a sankey link, which keeps the resolved "from" and "to" field
 * definitions. Sorting and null exclusion are handled by the base sorted-series class.
 */
using GrapeCity.DataVisualization;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class SankeyLinkEncodingDefinition : SortedDataSeriesBase, ISankeyCategoryEncoding
    {
        public SankeyLinkEncodingDefinition(IPlotDefinition2 scope, IDataFieldDefinition fromFieldDefinition, IDataFieldDefinition toFieldDefinition, bool excludeNulls, ISortDefinition defaultOptionsJsonNode, ISortDefinition itemOptionsJsonNode) : base(scope, excludeNulls, defaultOptionsJsonNode, itemOptionsJsonNode) { _fromFieldDefinition = fromFieldDefinition; _toFieldDefinition = toFieldDefinition; }
        public IDataFieldDefinition _fromFieldDefinition { get; private set; }
        public IDataFieldDefinition _toFieldDefinition { get; private set; }
    }
}
