/*
 * Turns a field label into a legend definition, but only for hierarchical plots. The label's field
 * text and label text are split on the same separator and paired by position. A non-hierarchical
 * plot, an unresolved legend type or any resolved type other than None yields null. A shared
 * default instance is exposed, and queryInterface returns the plugin itself for exactly two
 * interface names.
 */
using System.Collections.Generic;
using LegendType = GrapeCity.DataVisualization.Options.LegendType;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal partial class LegendPlugin4 : LegendBuilderBase3, IPlugin, IInterfaceQuery
    {
        public LegendPlugin4()
        {
            Name = "";
            Type = "";
            priority = 1;
        }

        public override ILegendDefinition _buildLegendDefinition(IPlotDefinition2 plotDefinition, IFieldLabel property,
            IEncodingsDefinitionWritable encodings, IPluginConfig config)
        {
            if (plotDefinition is IHierarchicalPlotDefinition)
            {
                LegendType? legendType = ResolveLegendType(property);
                if (!legendType.HasValue)
                    return null;
                LegendType type = legendType.Value;
                // Only the None type builds a legend here; it keeps each field that the field
                // builder can resolve against the plot's data schema.
                if (type == LegendType.None)
                {
                    if (property.field != null)
                    {
                        List<IDataFieldDefinition> dataFields = new List<IDataFieldDefinition>();
                        List<string> fieldDataSplit = TemplateStringHelper._split(property.field, FIELDS_SEPARATOR);

                        // Labels are matched to fields by index, so with three fields and two
                        // labels the third field gets a null label, and a null label string leaves
                        // every field without a label.
                        List<string> labels = property.label != null ? StringExtensions.split(property.label, FIELDS_SEPARATOR) : new List<string>();
                        for (int i = 0; i < fieldDataSplit.Count; i++)
                        {
                            IDataFieldDefinition dataFieldDefinition = FieldDefinitionBuilder._dataFieldDefinitionBuilder._buildDataFieldDefinition(fieldDataSplit[i], plotDefinition._dataSchema, i < labels.Count ? labels[i] : null);
                            if (dataFieldDefinition != null)
                            {
                                dataFields.Add(dataFieldDefinition);
                            }
                        }
                        // If no field resolves, the code falls through to the legend with no field
                        // list.
                        if (dataFields.Count > 0)
                        {
                            return new EncodingLegend(plotDefinition, type, dataFields);
                        }
                    }
                    // Reached when the field text is null or yields no resolvable field; the
                    // legend is still created, with a null field list.
                    return new EncodingLegend(plotDefinition, LegendType.None, null);
                }
            }
            return null;
        }

        public string Name { get; private set; }
        public string Type { get; private set; }
        public double priority { get; private set; }

        public override IInterfaceQuery queryInterface(string tname)
        {
            if (tname == "odp.GrapeCity:plugin-chart-legend:" || tname == "odp.GrapeCity:plugin-chart-scatter:")
                return this;
            return null;
        }

        static public readonly LegendPlugin4 _defaultPlugin = new LegendPlugin4();
    }
}
