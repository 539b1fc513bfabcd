/*
 * Builds a legend that pairs a plot's value encodings with data fields chosen by name in the
 * legend option's field text. ValueItemLegendBuilder splits that text into trimmed, normalized
 * names and requires the first one to equal a marker token, which it then drops. The remaining
 * names select field definitions from single-field detail encodings and from either a multi-field
 * category or the value encodings' x fields. LegendDefinitionWithData carries the value encodings,
 * the selected fields and the sort, uses LegendOwner as its data model, and merges with any
 * value-encoded legend the base accepts.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends {
    using System.Collections.Generic;
    using GrapeCity.DataVisualization.Chart;
    using GrapeCity.DataVisualization.Options;

    /// <summary>
    /// Passes an empty-string label and no format to the base.
    /// </summary>
    class LegendDefinitionWithData : LegendDefinitionBase, IValueEncodedLegend, ILegendDefinition, ILegendDescriptor, IChartPluginHost, IPlotDefinitionHost, EncodingDefinition, IDataFieldsLegend {

        private List<IValueEncoding> valueEncodingDefinitions;

        private List<IDataFieldDefinition> dataFieldDefinitions;

        public LegendDefinitionWithData(IPlotDefinition2 plotDefinition, List<IValueEncoding> valueEncodings, List<IDataFieldDefinition> dataFields, ISortDefinition sortDefinition) : base(plotDefinition, LegendType.custom, LegendVisualType.custom, "", sortDefinition, null) {
            _valueEncodingDefinitions = valueEncodings;
            _dataFieldDefinitions = dataFields;
        }

        public List<IDataFieldDefinition> _getDataFieldDefinitions() {
            return _dataFieldDefinitions;
        }

        /// <summary>
        /// Returns the default Aggregate value whatever the encodings hold.
        /// </summary>
        public Aggregate _getAggregate() {
            return default(Aggregate);
        }

        public List<IValueEncoding> _valueEncodingDefinitions {

            get {
                return valueEncodingDefinitions;
            }

            private set {
                valueEncodingDefinitions = value;
            }
        }

        public List<IDataFieldDefinition> _dataFieldDefinitions {

            get {
                return dataFieldDefinitions;
            }

            private set {
                dataFieldDefinitions = value;
            }
        }

        public override ILegend _createDataModel() {
            return new LegendOwner(this);
        }

        /// <summary>
        /// Beyond the base check, the other legend only has to be an IValueEncodedLegend; neither
        /// encodings nor data fields are compared.
        /// </summary>
        public override bool _canMergeWith(ILegendDescriptor other) {
            if (!base._canMergeWith(other)) {
                return false;
            }

            if (other is IValueEncodedLegend) {
                return true;
            }

            return false;
        }
    }

    class ValueItemLegendBuilder : LegendBuilderBase3, IPlugin, IInterfaceQuery {

        private string nameValue;

        private string typeValue;

        private double priorityValue;

        /// <summary>
        /// Marker that the first name in the legend field text must equal for this builder to
        /// produce a legend.
        /// </summary>
        private readonly string axisFlag = TextResources.DecodeText("", 58871);

        public ValueItemLegendBuilder() {
            Name = "valueItem";
            Type = "parallel";
            priority = 1;
        }

        /// <summary>
        /// Rewrites the list from _split in place, trimming and then normalizing each part, and
        /// returns that same list.
        /// </summary>
        private List<string> SplitFields(string text) {
            List<string> parts = TemplateStringHelper._split(text, TextResources.DecodeText("", 60070));
            for (int index = 0; index < parts.Count; index++) {
                string part = TemplateStringHelper._trim(parts[index]);
                parts[index] = TemplateStringHelper._normalize(part);
            }

            return parts;
        }

        /// <summary>
        /// Returns null when no names are given; otherwise matching single-field detail definitions
        /// come first. They are followed by the category's listed fields when the category is
        /// multi-field, or else by at most one value encoding's x data field. Duplicates are not
        /// removed.
        /// </summary>
        private List<IDataFieldDefinition> CollectDataFields(List<string> fieldNames, List<IDetailEncoding> details, ICategoryEncoding category, List<IValueEncoding> values) {
            if (fieldNames != null && fieldNames.Count > 0) {
                var matchingDetails = ArrayExtensions.filter<IDetailEncoding>(details, detail => detail is ISingleFieldDetailEncoding && ArrayExtensions.indexOf<string>(fieldNames, ((ISingleFieldDetailEncoding) detail)._dataFieldDefinition._dataField._name) != -1);
                var result = ArrayExtensions.Map<IDataFieldDefinition, IDetailEncoding>(matchingDetails, detail => ((ISingleFieldDetailEncoding) detail)._dataFieldDefinition);
                if (category is IMultiFieldCategoryEncoding) {
                    foreach (IDataFieldDefinition field in ((IMultiFieldCategoryEncoding) category)._dataFieldDefinitions) {
                        if (ArrayExtensions.indexOf<string>(fieldNames, field._dataField._name) != -1) {
                            ArrayExtensions.Push<IDataFieldDefinition>(result, new IDataFieldDefinition[] { field });
                        }
                    }
                } else {
                    foreach (IValueEncoding value in values) {
                        if (value is IXDataFieldEncoding) {
                            IXFieldEncoding xField = ((IXDataFieldEncoding) value)._getXFieldEncodingDefinition();
                            if (xField != null) {
                                if (xField._getXDataFieldDefinition() != null) {
                                    if (ArrayExtensions.indexOf<string>(fieldNames, xField._getXDataFieldDefinition()._dataField._name) != -1) {
                                        ArrayExtensions.Push<IDataFieldDefinition>(result, new IDataFieldDefinition[] { xField._getXDataFieldDefinition() });
                                        // Stopping here adds only the first value encoding whose x
                                        // field name is listed, even if later encodings match too.
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }

                return result;
            }

            return null;
        }

        /// <summary>
        /// Returns a definition only for cartesian plots whose option resolves to the custom type,
        /// has field text and comes with IEncodingsDefinition encodings, and whose first name
        /// equals the marker; every other path returns null.
        /// </summary>
        public override ILegendDefinition _buildLegendDefinition(IPlotDefinition2 plotDefinition, IFieldLabel legendOption, IEncodingsDefinitionWritable encodings, IPluginConfig config) {
            List<string> fields;
            List<IDetailEncoding> details;
            ICategoryEncodingDefinition category;
            List<IValueEncoding> valueEncodings;
            List<IDataFieldDefinition> dataFields;
            ISortDefinition sortDefinition;
            if (plotDefinition is ICartesianPlotDefinition) {
                LegendType? legendType = this.ResolveLegendType(legendOption);
                if (!legendType.HasValue) {
                    return null;
                }

                if (legendType.Value == LegendType.custom) {
                    if (legendOption.@field != null) {
                        if (encodings is IEncodingsDefinition) {
                            var grouped = legendOption as IGroupedItems;
                            var definition = (IEncodingsDefinition) encodings;
                            fields = SplitFields(legendOption.@field);
                            details = definition._detailEncodingDefinitions;
                            category = definition._categoryEncodingDefinition;
                            valueEncodings = definition._valueEncodingDefinitions;
                            // The marker is removed before collecting, so tokens [marker, "A",
                            // "B"] pass only "A" and "B" to CollectDataFields.
                            if (fields.Count > 0 && fields[0] == axisFlag) {
                                ArrayExtensions.shift<string>(fields);
                                dataFields = CollectDataFields(fields, details, category, valueEncodings);
                                // Unlike the custom builder, the sort is built with a null field,
                                // so only the sort option and data schema feed it.
                                sortDefinition = SortDefinitionBuilder._sortDefinitionBuilder._buildSortDefinition(grouped.sort, plotDefinition._dataSchema, null, default(Aggregate?));
                                if (dataFields != null) {
                                    if (dataFields.Count > 0) {
                                        return new LegendDefinitionWithData(plotDefinition, valueEncodings, dataFields, sortDefinition);
                                    }
                                }

                                // When collection yields null or an empty list, a legend is still
                                // returned with an empty field list, so text holding only the
                                // marker still produces a legend over the value encodings.
                                return new LegendDefinitionWithData(plotDefinition, valueEncodings, new List<IDataFieldDefinition>(), sortDefinition);
                            }
                        }
                    }
                }
            }

            return null;
        }

        public string Name {

            get {
                return nameValue;
            }

            private set {
                nameValue = value;
            }
        }

        public string Type {

            get {
                return typeValue;
            }

            private set {
                typeValue = value;
            }
        }

        public double priority {

            get {
                return priorityValue;
            }

            private set {
                priorityValue = value;
            }
        }

        /// <summary>
        /// Answers only for the "IPlugin" and "ILegendDefinitionBuilder" names; any other name gets
        /// null.
        /// </summary>
        public override IInterfaceQuery queryInterface(string name) {
            if (name == "IPlugin" || name == "ILegendDefinitionBuilder") {
                return this;
            }

            return null;
        }

        /// <summary>
        /// Shared instance named "valueItem", of type "parallel" with priority 1.
        /// </summary>
        public static readonly ValueItemLegendBuilder _defaultPlugin = new ValueItemLegendBuilder();
    }
}
