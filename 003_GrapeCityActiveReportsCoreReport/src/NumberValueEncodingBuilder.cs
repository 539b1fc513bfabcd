/*
 * Builds a NumberRangeValueEncoding from a range option of one specific type by resolving the
 * lower and upper field names through the number field builder against the plot's data schema.
 * Labels, when given, go to the bounds by position. Both bounds must resolve to number field
 * definitions; otherwise, and for any other option type, the builder returns null.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends {
    internal class NumberValueEncodingBuilder : IValueEncodingBuilder {
        /// <summary>
        /// Shared instance with no instance state.
        /// </summary>
        public static readonly NumberValueEncodingBuilder _valueEncodingDefinitionBuilder = new NumberValueEncodingBuilder();

        public IValueEncoding _buildValueEncodingDefinition(IPlotDefinition2 plotDefinition, IFieldAggregate option) {
            if (option != null) {
                // The accepted type string is the same one DateValueEncodingBuilder checks, so for
                // a given option, whether the resolved definitions are number or date definitions
                // decides what each builder returns.
                if (option.type == "___1~!2__2!3~_3!!~!!2__~3!2_!1!____~2_2!1__2_~!!3!31!2__~_23_21!!!~_3!3_2_22_2~_~_3!_3_23___12_!32!2_113!!") {
                    RangeFieldOption rangeOption = option as RangeFieldOption;
                    List<string> labels = new List<string>();
                    if (rangeOption.label != null) {
                        labels.Add(rangeOption.label.lower);
                        labels.Add(rangeOption.label.upper);
                    }
                    IDataFieldDefinition lower = rangeOption.field.lower != null
                        ? NumberDataFieldDefinitionBuilder._numberDataFieldDefinitionBuilder._buildDataFieldDefinition(rangeOption.field.lower, plotDefinition._dataSchema, labels.Count > 0 ? ArrayExtensions.Get<string>(labels, 0) : null)
                        : null;
                    IDataFieldDefinition upper = rangeOption.field.upper != null
                        ? NumberDataFieldDefinitionBuilder._numberDataFieldDefinitionBuilder._buildDataFieldDefinition(rangeOption.field.upper, plotDefinition._dataSchema, labels.Count > 1 ? ArrayExtensions.Get<string>(labels, 1) : null)
                        : null;
                    INumberDataFieldDefinition lowerNumber = lower as INumberDataFieldDefinition;
                    INumberDataFieldDefinition upperNumber = upper as INumberDataFieldDefinition;
                    if (lowerNumber != null && upperNumber != null) {
                        return new NumberRangeValueEncoding(plotDefinition, lowerNumber, upperNumber, rangeOption.excludeNulls);
                    }
                }
            }
            return null;
        }

        public NumberValueEncodingBuilder() {
        }
    }
}
