/*
 * Infers a schema from a list of row objects. Each property of each row gets a field entry, first
 * as an UnknownDataField placeholder. While the entry is still an IChartDataField, the value's
 * runtime type name, compared with decoded resource strings, picks a NumberDataField, a
 * DateDataField or StringDataField depending on whether the date parser accepts it, or a
 * BoolDataField. A value recognised by ScriptOperators._isDate also yields a DateDataField.
 * _buildEmptyDataSchema gives an unnamed schema with no fields, which DataSourceCollection returns
 * for failed lookups.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    using System.Collections.Generic;
    using GrapeCity.DataVisualization.Chart;

    internal class DataSchemaBuilder
    {
        public ISchema _buildDataSchema(List<object> data, IDataColumn dataSet, PluginCollection createOptions = null)
        {
            // A null data set is rejected with a ChartException2, because its name and date
            // formats are needed below.
            if (dataSet == null)
                throw new ChartException2((ErrorCode)ChartDataLoader.GetIntValue(16), new object[]
                {
          (object) dataSet
                });
            // One DateStringParser, built from the data set's date formats and the plugin options,
            // is shared by every date field this schema creates.
            return (ISchema)new DataSchema(this.BuildFields(data, (IDateParser2)new DateStringParser(dataSet.dateFormats, createOptions), dataSet), dataSet.name);
        }

        public ISchema _buildEmptyDataSchema()
        {
            return (ISchema)new DataSchema(new Dictionary<string, IFieldDefinition>(), (string)null);
        }

        /// <summary>
        /// Virtual so a subclass can replace the inference. data must not be null, since it is
        /// enumerated directly.
        /// </summary>
        protected virtual Dictionary<string, IFieldDefinition> BuildFields(List<object> data, IDateParser2 dateParser, IDataColumn dataSet)
        {
            Dictionary<string, IFieldDefinition> fields = new Dictionary<string, IFieldDefinition>();
            using (List<object>.Enumerator items = data.GetEnumerator())
            {
                while (items.MoveNext())
                {
                    object item = items.Current;
                    // Property names come from EnumHelpers.properties, with flag arguments taken
                    // from ChartDataLoader.GetIntValue. Rows may expose different property sets,
                    // and every name from every row ends up in the map.
                    using (List<string>.Enumerator propertyNames = EnumHelpers.properties(item, ChartDataLoader.GetIntValue(1) != 0, ChartDataLoader.GetIntValue(1) != 0, ChartDataLoader.GetIntValue(1) != 0, ChartDataLoader.GetIntValue(0) != 0, ChartDataLoader.GetIntValue(0) != 0).GetEnumerator())
                    {
                        while (propertyNames.MoveNext())
                        {
                            string propertyName = propertyNames.Current;
                            // A name seen in an earlier row reuses that entry; only a new name
                            // gets an UnknownDataField placeholder.
                            IFieldDefinition field = DictionaryExtensions.GetOrDefault<string, IFieldDefinition>(fields, propertyName);
                            if (field == null)
                            {
                                Dictionary<string, IFieldDefinition> map = fields;
                                string key = propertyName;
                                UnknownDataField unknownField = new UnknownDataField(propertyName, dataSet.name);
                                field = (IFieldDefinition)unknownField;
                                DictionaryExtensions.SetEntry<string, IFieldDefinition>(map, key, (IFieldDefinition)unknownField);
                            }
                            object value = EnumHelpers.getPropertyValue(item, propertyName);
                            // Retyping runs only while the entry is an IChartDataField, which the
                            // UnknownDataField placeholder is. A value failing every check below
                            // leaves the entry as it was, so a later row can still type the
                            // column.
                            if (field is IChartDataField)
                            {
                                if (DoubleHelper.TypeOf(value) == TextResources.DecodeText("", 62842))
                                {
                                    Dictionary<string, IFieldDefinition> map = fields;
                                    string key = propertyName;
                                    NumberDataField numberField = new NumberDataField(propertyName, dataSet.name);
                                    field = (IFieldDefinition)numberField;
                                    DictionaryExtensions.SetEntry<string, IFieldDefinition>(map, key, (IFieldDefinition)numberField);
                                }
                                else if (DoubleHelper.TypeOf(value) == TextResources.DecodeText("", 60389))
                                {
                                    // The value is offered to the shared date parser as a string.
                                    // A successful parse makes the column a DateDataField, a
                                    // failed one a StringDataField.
                                    if (dateParser._parseDate(value as string) != null)
                                    {
                                        Dictionary<string, IFieldDefinition> map = fields;
                                        string key = propertyName;
                                        DateDataField dateField = new DateDataField(propertyName, dataSet.name, dateParser);
                                        field = (IFieldDefinition)dateField;
                                        DictionaryExtensions.SetEntry<string, IFieldDefinition>(map, key, (IFieldDefinition)dateField);
                                    }
                                    else
                                    {
                                        Dictionary<string, IFieldDefinition> map = fields;
                                        string key = propertyName;
                                        StringDataField stringField = new StringDataField(propertyName, dataSet.name);
                                        field = (IFieldDefinition)stringField;
                                        DictionaryExtensions.SetEntry<string, IFieldDefinition>(map, key, (IFieldDefinition)stringField);
                                    }
                                }
                                else if (ScriptOperators._isDate(value))
                                {
                                    // Values that are already dates according to
                                    // ScriptOperators._isDate also give a DateDataField, which
                                    // still carries the parser for string cells read later.
                                    Dictionary<string, IFieldDefinition> map = fields;
                                    string key = propertyName;
                                    DateDataField dateField = new DateDataField(propertyName, dataSet.name, dateParser);
                                    field = (IFieldDefinition)dateField;
                                    DictionaryExtensions.SetEntry<string, IFieldDefinition>(map, key, (IFieldDefinition)dateField);
                                }
                                else if (DoubleHelper.TypeOf(value) == TextResources.DecodeText("", 58252))
                                {
                                    Dictionary<string, IFieldDefinition> map = fields;
                                    string key = propertyName;
                                    BoolDataField boolField = new BoolDataField(propertyName, dataSet.name);
                                    field = (IFieldDefinition)boolField;
                                    DictionaryExtensions.SetEntry<string, IFieldDefinition>(map, key, (IFieldDefinition)boolField);
                                }
                            }
                        }
                    }
                }
            }
            // Entries left as UnknownDataField mark columns whose values matched no check;
            // DataFieldValueConverter._toItem yields null for them.
            return fields;
        }
    }
}
