/*
 * Builds a DateRangeValueEncoding from a range option of one specific type by resolving its lower
 * and upper field names through the date field builder against the plot's data schema. Labels,
 * when present, are paired by position: the lower label goes with the lower field and the upper
 * label with the upper field. The encoding is produced only when both bounds resolve to date field
 * definitions. A missing bound name, a non-date result or any other option type gives null.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends {
    internal class DateValueEncodingBuilder : IValueEncodingBuilder {
        /// <summary>
        /// Shared instance; the builder has no instance state, so one object serves every call.
        /// </summary>
        public static readonly DateValueEncodingBuilder _valueEncodingDefinitionBuilder = new DateValueEncodingBuilder();

        public IValueEncoding _buildValueEncodingDefinition(IPlotDefinition2 plotDefinition, IFieldAggregate option) {
            if (option != null) {
                if (option.type == "___1~!2__2!3~_3!!~!!2__~3!2_!1!____~2_2!1__2_~!!3!31!2__~_23_21!!!~_3!3_2_22_2~_~_3!_3_23___12_!32!2_113!!") {
                    RangeFieldOption rangeOption = option as RangeFieldOption;
                    List<string> labels = new List<string>();
                    if (rangeOption.label != null) {
                        labels.Add(rangeOption.label.lower);
                        labels.Add(rangeOption.label.upper);
                    }
                    IDataFieldDefinition lower = rangeOption.field.lower != null
                        ? DateFieldDefinitionBuilder._dateDataFieldDefinitionBuilder._buildDataFieldDefinition(rangeOption.field.lower, plotDefinition._dataSchema, labels.Count > 0 ? ArrayExtensions.Get<string>(labels, 0) : null)
                        : null;
                    IDataFieldDefinition upper = rangeOption.field.upper != null
                        ? DateFieldDefinitionBuilder._dateDataFieldDefinitionBuilder._buildDataFieldDefinition(rangeOption.field.upper, plotDefinition._dataSchema, labels.Count > 1 ? ArrayExtensions.Get<string>(labels, 1) : null)
                        : null;
                    IDateDataFieldDefinition lowerDate = lower as IDateDataFieldDefinition;
                    IDateDataFieldDefinition upperDate = upper as IDateDataFieldDefinition;
                    // One resolved bound is not enough: both must be date definitions, or no
                    // encoding is returned.
                    if (lowerDate != null && upperDate != null) {
                        return new DateRangeValueEncoding(plotDefinition, lowerDate, upperDate, rangeOption.excludeNulls);
                    }
                }
            }
            return null;
        }

        public DateValueEncodingBuilder() {
        }
    }
}
