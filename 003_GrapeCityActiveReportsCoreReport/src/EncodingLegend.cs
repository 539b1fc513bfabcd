/*
 * Represents the legend of a hierarchical plot, holding an ordered list of data field definitions;
 * LegendPlugin4 creates it when the legend type is None. The field list decides whether two such
 * legends can merge. When a data model is requested, the legend passes itself to a new
 * LegendBuilderFactory.
 */
using System.Collections.Generic;
using GrapeCity.DataVisualization.Chart;
using LegendType = GrapeCity.DataVisualization.Options.LegendType;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Exposes the data fields of a hierarchical plot legend.
    /// </summary>
    internal class EncodingLegend : LegendDefinitionBase, IHierarchyDataDefinition, ILegendDefinition, ILegendDescriptor,
        IChartPluginHost, IPlotDefinitionHost, EncodingDefinition
    {
        private List<IDataFieldDefinition> dataFieldDefinitions;

        public EncodingLegend(IPlotDefinition2 plotDefinition, LegendType type, List<IDataFieldDefinition> dataFields)
            : base(plotDefinition, type, LegendVisualType.Color, "", null, null)
        {
            _dataFieldDefinitions = dataFields;
        }

        public List<IDataFieldDefinition> _dataFieldDefinitions
        {
            get => dataFieldDefinitions;
            private set => dataFieldDefinitions = value;
        }

        public override ILegend _createDataModel()
        {
            return new LegendBuilderFactory(this);
        }

        /// <summary>
        /// Merging requires the base checks to pass and the other descriptor to expose hierarchy
        /// data fields. The two field lists are then compared with the shared array comparer, so
        /// any other descriptor type gives false.
        /// </summary>
        public override bool _canMergeWith(ILegendDescriptor other)
        {
            if (!base._canMergeWith(other))
                return false;
            if (other is IHierarchyDataDefinition)
            {
                IHierarchyDataDefinition hierarchyDefinition = other as IHierarchyDataDefinition;
                return DataFieldDefinitionComparers._dataFieldDefinitionArrayEqualityComparer._equalsWith(_dataFieldDefinitions, hierarchyDefinition._dataFieldDefinitions);
            }
            return false;
        }
    }
}
