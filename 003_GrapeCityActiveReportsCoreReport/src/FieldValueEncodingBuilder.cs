/*
 * Builds a FieldValueEncoding from an option of one specific type whose field string holds at
 * least two "|"-separated names. The first name becomes the x field, wrapped in an XFieldEncoding
 * with the first sort order. The second name becomes the value field, with the second sort order.
 * Labels are matched to fields by position, and both encodings share the option's null-exclusion
 * flag. Names after the second are ignored. Any other option type, too few fields or an unresolved
 * field returns null.
 */
using System.Collections.Generic;
using GrapeCity.DataVisualization.Chart;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends {
    internal class FieldValueEncodingBuilder : IValueEncodingBuilder {
        /// <summary>
        /// Shared instance with no instance state, used by callers instead of creating new
        /// builders.
        /// </summary>
        public static readonly FieldValueEncodingBuilder _valueEncodingDefinitionBuilder = new FieldValueEncodingBuilder();

        public IValueEncoding _buildValueEncodingDefinition(IPlotDefinition2 plotDefinition, IFieldAggregate option) {
            if (option != null) {
                if (option.type == "___~_2~!_22_112!!3!!!!~_!2_322_!91111!!22!~3_2!__2!_!!1_11_3_2!!2!~!11_1~2____~!1_____~____!11!_~_112_!!_3~_!_!!1!") {
                    IDetailSortField fieldOption = option as IDetailSortField;
                    List<ISortOrder> sorts = fieldOption.sort;
                    List<string> fields = TemplateStringHelper._split(fieldOption.field, "|");
                    List<string> labels = fieldOption.label != null ? StringExtensions.split(fieldOption.label, "|") : new List<string>();

                    bool? strictMode = null;
                    IStrictModeOption strictOption = option as IStrictModeOption;
                    if (strictOption != null) {
                        strictMode = strictOption._strictMode;
                    }
                    if (strictMode.HasValue && strictMode.Value) {
                        // Strict mode rejects an empty field list or more fields than a configured
                        // maximum, and throws with the raw field string.
                        if (fields.Count == 0 || fields.Count > ChartDataLoader.GetIntValue(3)) {
                            throw new ChartException2((ErrorCode)ChartDataLoader.GetIntValue(17), new object[] { fieldOption.field });
                        }
                    }
                    // A single field such as "sales" gives null here, even in strict mode, because
                    // both an x field and a value field are required.
                    if (fields.Count <= 1) {
                        return null;
                    }
                    IDataFieldDefinition xDataFieldDefinition = FieldDefinitionBuilder._dataFieldDefinitionBuilder._buildDataFieldDefinition(ArrayExtensions.Get<string>(fields, 0), plotDefinition._dataSchema, labels.Count > 0 ? ArrayExtensions.Get<string>(labels, 0) : null);
                    if (xDataFieldDefinition == null) {
                        return null;
                    }
                    ISortDefinition xSortDefinition = null;
                    if (sorts != null && sorts.Count > 0) {
                        // The sort is built with a null aggregate; sorts[0] belongs to the x field
                        // and sorts[1] to the value field, so a single sort order leaves the value
                        // field unsorted.
                        xSortDefinition = SortDefinitionBuilder._sortDefinitionBuilder._buildSortDefinition(ArrayExtensions.Get<ISortOrder>(sorts, 0), plotDefinition._dataSchema, xDataFieldDefinition._dataField._name, null);
                    }
                    XFieldEncoding xFieldEncoding = new XFieldEncoding(plotDefinition, xDataFieldDefinition, xSortDefinition, fieldOption.excludeNulls);
                    IDataFieldDefinition dataFieldDefinition = FieldDefinitionBuilder._dataFieldDefinitionBuilder._buildDataFieldDefinition(ArrayExtensions.Get<string>(fields, 1), plotDefinition._dataSchema, labels.Count > 1 ? ArrayExtensions.Get<string>(labels, 1) : null);
                    if (dataFieldDefinition == null) {
                        return null;
                    }
                    ISortDefinition sortDefinition = null;
                    if (sorts != null && sorts.Count > 1) {
                        sortDefinition = SortDefinitionBuilder._sortDefinitionBuilder._buildSortDefinition(ArrayExtensions.Get<ISortOrder>(sorts, 1), plotDefinition._dataSchema, dataFieldDefinition._dataField._name, null);
                    }
                    return new FieldValueEncoding(plotDefinition, xFieldEncoding, dataFieldDefinition, sortDefinition, fieldOption.excludeNulls);
                }
            }
            return null;
        }

        public FieldValueEncodingBuilder() {
        }
    }
}
