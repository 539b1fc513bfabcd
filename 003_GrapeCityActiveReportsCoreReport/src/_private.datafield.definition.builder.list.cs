/*
 * Turns one hierarchical field label into a list of data field definitions. The field and label
 * strings are both split on the same separator, and each field part is paired by position with its
 * label. Parts that yield no definition are dropped, and the list is reversed before it is
 * returned. One shared instance is exposed for callers.
 */
using System;
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class DataFieldDefinitionListBuilder
    {
        public List<IDataFieldDefinition> _buildHierarchicalDataFieldDefinitionList(IFieldLabel hierarchicalDataField, ISchema dataSchema)
        {
            List<IDataFieldDefinition> dataFieldDefinitionList = new List<IDataFieldDefinition>();

            int count;
            int index;
            string field = hierarchicalDataField.@field;
            string label = hierarchicalDataField.label;
            var dataFields = TemplateStringHelper._split(field, "<~~>");
            var labels = label != null ? StringExtensions.split(label, "<~~>") : new List<string>();

            count = dataFields.Count;
            for (index = 0; index < count; ++index)
            {
                // Labels match fields by index, so a field with no label at its position gets
                // null; fewer labels than fields is allowed.
                var dataFieldDefinition = FieldDefinitionBuilder._dataFieldDefinitionBuilder._buildDataFieldDefinition(dataFields[index], dataSchema, index < labels.Count ? labels[index] : null);
                if (dataFieldDefinition != null)
                    dataFieldDefinitionList.Add(dataFieldDefinition);
            }
            // After reversal the last field part in the string comes first, e.g. "a<~~>b" gives
            // [b, a].
            dataFieldDefinitionList.Reverse();

            return dataFieldDefinitionList;
        }

        public static readonly DataFieldDefinitionListBuilder _dataFieldDefinitionListBuilder = new DataFieldDefinitionListBuilder();
    }
}
