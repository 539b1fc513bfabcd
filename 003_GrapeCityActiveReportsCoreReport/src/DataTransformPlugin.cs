/*
 * Unpivots a chart data source from wide to long form, adding the result as a new data source. For
 * a category/value definition, transform picks one named result set and skips it if it is empty
 * and unnamed. It then finds which columns to fold and checks that the two new column names do not
 * clash with existing fields. Unpivot turns each row into one row per value column, and
 * BuildDataSource gives the rows a schema. A single shared instance is exposed through
 * _defaultPlugin, since the constructor is private.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    using System;
    using System.Collections.Generic;
    using GrapeCity.DataVisualization.Chart;

    internal class DataTransformPlugin : ITransformer, IInterfaceQuery, IPlugin
    {
        #region Fields

        /// <summary>
        /// The one instance other code can get; the private constructor allows no others.
        /// </summary>
        public static readonly DataTransformPlugin _defaultPlugin = new DataTransformPlugin();

        private string _name;
        private string _type;
        private Double _priority;

        #endregion

        #region Ctors and Dtor

        private DataTransformPlugin()
        {
            Name = "json-parser";
            Type = "data-parser";
            priority = 0;
        }

        #endregion

        #region Methods

        /// <summary>
        /// A null list yields null, and a one-element list yields its element. Anything else,
        /// including an empty list or two names, throws ChartTypeException.
        /// </summary>
        private string GetResultSetName(List<string> names)
        {
            if (names == null) return null;
            if (ArrayUtil.isArray(names) && names.Count == 1) return names[0];
            throw new ChartTypeException(ErrorCode.Chart_Render_RequireSingleResultSetParam, new object[] { names });
        }

        /// <summary>
        /// Only a source with no items, an unnamed schema and not the collection's default counts
        /// as empty; any one of those failing keeps it.
        /// </summary>
        private Boolean HasData(IDataSource dataSource, IDataSourceCollection dataSources)
        {
            if (dataSource._items.Count == 0 && dataSource._schema.Name == null && dataSource != dataSources._defaultDataSource)
                return false;
            return true;
        }

        /// <summary>
        /// With no from list, every schema field is folded. Otherwise from is kept in its own
        /// order, minus names the schema lacks: schema [Region, Sales, Cost] with from [Cost,
        /// Profit] gives [Cost].
        /// </summary>
        private List<string> GetValueFields(FieldOption option, IDataSource dataSource)
        {
            var fields = EnumHelpers.properties(dataSource._schema._fields, true, true, true, false, false);

            if (option.from != null && option.from.Count > 0)
            {
                var fields2 = new List<string>(option.from);

                return ArrayExtensions.filter(fields2, m =>
                {
                    return fields.IndexOf(m) > -1;
                });
            }

            return fields;
        }

        /// <summary>
        /// The new column naming the folded field must be a name the schema does not already use; a
        /// clash throws rather than overwriting data.
        /// </summary>
        private String GetFieldAsName(FieldOption option, IDataSource dataSource)
        {
            var fieldAs = option.fieldAs;
            if (
                !ArrayExtensions.AnyMatch(EnumHelpers.properties(dataSource._schema._fields, true, true, true, false, false), m =>
                {
                    return fieldAs == m;
                })
               )
                return fieldAs;
            throw new ChartTypeException(ErrorCode.Chart_Render_ValueFieldAsError, new object[] { fieldAs });
        }

        /// <summary>
        /// Because fields and fieldList are the same list, the category's fieldAs is added before
        /// the check. A valueFieldAs equal to it therefore also throws DataNamesConflictError.
        /// </summary>
        private String GetValueAsName(CategoryValueSpec spec, IDataSource dataSource)
        {
            var category = spec.category.fieldAs;
            
            var fieldList = EnumHelpers.properties(dataSource._schema._fields, true, true, true, false, false);
            var valueFieldAs = spec.valueFieldAs;
            var fields = fieldList;
            fields.Add(category);

            var valueAsInFieldList = ArrayExtensions.AnyMatch(fieldList, m => {
                return valueFieldAs == m;
            });

            if(valueAsInFieldList == false)
            {
                return valueFieldAs;
            }
            
            throw new ChartTypeException(ErrorCode.Chart_Render_DataNamesConflictError, new object[] { valueFieldAs });
        }

        /// <summary>
        /// Each input row yields one output row per value field, so 3 rows and 2 value fields give
        /// up to 6 rows.
        /// </summary>
        private List<object> Unpivot(List<object> items, List<string> valueFields, String fieldAs, String valueAs)
        {
            var dataset = new List<object>();

            // With nothing to fold, rows are only copied into new dictionaries.
            if (valueFields.Count == 0)
            {
                return CopyItems(items, dataset);
            }

            foreach (var originData in items)
            {
                foreach (var name in valueFields)
                {
                    var item = new Dictionary<string, object>();
                    foreach (var prop in EnumHelpers.properties(originData, true, true, true, false, false))
                    {
                        var value = EnumHelpers.getPropertyValue(originData, prop);

                        // Columns that are not folded are copied into every output row made from
                        // this row.
                        if (ArrayExtensions.indexOf(valueFields, prop) == -1)
                        {
                            DictionaryExtensions.SetEntry(item, prop, value);
                            continue;
                        }

                        // Only the value field for this pass is written, as a name/value pair.
                        // Other value fields are dropped, so {Region:East, Sales:5, Cost:3} on the
                        // Cost pass with fieldAs Measure and valueAs Amount becomes {Region:East,
                        // Measure:Cost, Amount:3}.
                        if (name == prop)
                        {
                            DictionaryExtensions.SetEntry(item, fieldAs, DataValueConverter.ToObject(prop));
                            DictionaryExtensions.SetEntry(item, valueAs, value);
                        }
                    }
                    // A row that ended up with no properties is not added.
                    if (EnumHelpers.properties(item, true, true, true, false, false).Count > 0)
                        ArrayExtensions.Push(dataset, new object[] { item });
                }
            }

            return dataset;
        }

        private List<object> CopyItems(List<object> items, List<object> target)
        {
            foreach (var origin in items)
            {
                var item = new Dictionary<string, object>();
                foreach (var prop in EnumHelpers.properties(origin, true, true, true, false, false))
                    DictionaryExtensions.SetEntry(item, prop, EnumHelpers.getPropertyValue(origin, prop));
                ArrayExtensions.Push(target, new object[] { item });
            }
            return target;
        }

        /// <summary>
        /// The rows are built under the outputAs name, and a schema is derived from the built
        /// values using the given plugins.
        /// </summary>
        private IDataSource BuildDataSource(string outputAs, List<object> dataset, PluginCollection plugins)
        {
            var l = DataBuilder._buildData(outputAs, dataset, null);
            SchemaFieldBuilder x = new SchemaFieldBuilder();
            ISchema _schema = x._buildDataSchema(l.values, l, plugins);
            return new ItemsSourceCollection(l.values, null, _schema);
        }

        #endregion

        #region Implements

        /// <summary>
        /// Definitions of any other kind leave the collection unchanged. Both name checks run
        /// before Unpivot, so a conflict throws before any rows are built. The source data source
        /// is left in place, and the unpivoted one is added alongside it.
        /// </summary>
        public void transform(IDataSourceCollection dataSources, DataDefinition definition, PluginCollection plugins = null)
        {
            if (definition is CategoryValueSpec)
            {
                CategoryValueSpec spec = definition as CategoryValueSpec;
                var resultSetName = GetResultSetName(spec.names);
                var dataSource = dataSources._dataSource(resultSetName);
                if (!HasData(dataSource, dataSources))
                    return;
                var items = dataSource._items;
                var category = spec.category;
                var valueFields = GetValueFields(category, dataSource);
                var fieldAs = GetFieldAsName(category, dataSource);
                var valueAs = GetValueAsName(spec, dataSource);
                var outputAs = spec.outputAs;
                var dataset = Unpivot(items, valueFields, fieldAs, valueAs);
                var result = BuildDataSource(outputAs, dataset, plugins);
                dataSources.AddDataSource(result);
                return;
            }
        }

        public string Name { get { return _name; }
            private set { _name = value; }
        }

        public string Type { get { return _type; }
            private set { _type = value; }
        }

        public Double priority { get { return _priority; }
            private set { _priority = value; }
        }

        #endregion

        /// <summary>
        /// Answers for the data-parser and extension interfaces with this same object; any other
        /// name gets null.
        /// </summary>
        public IInterfaceQuery queryInterface(string name)
        {
            if (name == "data-parser" || name == "extension")
                return this;

            return null;
        }
    }
}
