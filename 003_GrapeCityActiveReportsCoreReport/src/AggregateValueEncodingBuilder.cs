/*
 * Turns an option of one specific type into an AggregateEncodingDefinition that pairs one data
 * field with an optional sort and an aggregate. The field and label strings are split on "|", and
 * only the first entry of each is used. The first sort order, if there is one, is built against
 * that field's name. The option's own aggregate wins, and the aggregate given to the constructor
 * fills in when the option has none. Any other option type, an empty field list or a field the
 * schema cannot resolve yields null.
 */
using System.Collections.Generic;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends {
    internal class AggregateValueEncodingBuilder : IValueEncodingBuilder {
        /// <summary>
        /// Fallback aggregate, used only when an option leaves its aggregate unset; it may itself
        /// be null.
        /// </summary>
        private readonly Aggregate? _defaultAggregate;

        public AggregateValueEncodingBuilder(Aggregate? defaultAggregate) {
            _defaultAggregate = defaultAggregate;
        }

        public IValueEncoding _buildValueEncodingDefinition(IPlotDefinition2 plotDefinition, IFieldAggregate option) {
            if (option != null) {
                if (option.type == "__4~~3~4!3_2_~___2!!____1____!!2!!!__..111_2_3!21__1__3_1_!!~_!_22~12.._3___3_.3!!3_!!3!3~2.__2_~2_!_3~2!!3_1") {
                    IDetailSortField fieldOption = option as IDetailSortField;
                    List<ISortOrder> sorts = fieldOption.sort;
                    List<string> fields = TemplateStringHelper._split(fieldOption.field, "|");
                    List<string> labels = fieldOption.label != null ? StringExtensions.split(fieldOption.label, "|") : new List<string>();

                    bool? strictMode = null;
                    IStrictModeOption strictOption = option as IStrictModeOption;
                    if (strictOption != null) {
                        strictMode = strictOption._strictMode;
                    }
                    // Strict mode allows exactly one field, so "a|b" throws with the raw field
                    // string; outside strict mode, fields after the first are ignored.
                    if (strictMode.HasValue && strictMode.Value && fields.Count != 1) {
                        throw new ChartException2((ErrorCode)ChartDataLoader.GetIntValue(17), new object[] { fieldOption.field });
                    }
                    if (fields.Count <= 0) {
                        return null;
                    }
                    IDataFieldDefinition dataFieldDefinition = FieldDefinitionBuilder._dataFieldDefinitionBuilder._buildDataFieldDefinition(ArrayExtensions.Get<string>(fields, 0), plotDefinition._dataSchema, labels.Count > 0 ? ArrayExtensions.Get<string>(labels, 0) : null);
                    if (dataFieldDefinition == null) {
                        return null;
                    }
                    Aggregate? aggregate = fieldOption.aggregate.HasValue ? fieldOption.aggregate : _defaultAggregate;
                    ISortDefinition sortDefinition = null;
                    if (sorts != null && sorts.Count > 0) {
                        sortDefinition = SortDefinitionBuilder._sortDefinitionBuilder._buildSortDefinition(ArrayExtensions.Get<ISortOrder>(sorts, 0), plotDefinition._dataSchema, dataFieldDefinition._dataField._name, aggregate);
                    }
                    return new AggregateEncodingDefinition(plotDefinition, dataFieldDefinition, sortDefinition, fieldOption.excludeNulls, aggregate);
                }
            }
            return null;
        }
    }
}
