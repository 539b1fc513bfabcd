/*
 * Stores a chart's data sources, indexing named ones by schema name and choosing a default.
 * Lookups never return null: an unknown name, or a missing default, yields a new empty
 * ItemsSourceCollection with an empty schema.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    using System.Collections.Generic;

    internal class DataSourceCollection : IDataSourceCollection
    {
        /// <summary>
        /// The first named source added becomes the default, but an unnamed source displaces a
        /// named default, and a later unnamed source does not replace an unnamed default. For
        /// example, adding named A, then unnamed B, then unnamed C leaves B as the default.
        /// </summary>
        private IDataSource defaultDataSource;
        private readonly Dictionary<string, IDataSource> dataSourcesByName;
        private readonly List<IDataSource> dataSources;

        public IDataSource _defaultDataSource
        {
            get
            {
                return this.defaultDataSource;
            }
        }

        public List<IDataSource> _dataSources
        {
            get
            {
                return this.dataSources;
            }
        }

        public DataSourceCollection()
        {
            this.dataSourcesByName = new Dictionary<string, IDataSource>();
            this.dataSources = new List<IDataSource>();
        }

        public void AddDataSource(IDataSource ds)
        {
            string str = ds._schema.Name;
            if (str != null && !EnumHelpers._isNullOrWhiteSpace(str))
            {
                // A duplicate name keeps the first source in the index; the duplicate is neither
                // indexed nor made the default, but it is still appended to the list below.
                if (DictionaryExtensions.GetOrDefault<string, IDataSource>(this.dataSourcesByName, str) == null)
                {
                    if (this.defaultDataSource == null)
                        this.defaultDataSource = ds;
                    DictionaryExtensions.SetEntry<string, IDataSource>(this.dataSourcesByName, str, ds);
                }
            }
            else if (this.defaultDataSource == null || !EnumHelpers._isNullOrWhiteSpace(this.defaultDataSource._schema.Name))
                this.defaultDataSource = ds;
            // Every source, whether named, unnamed or duplicate, is appended, so _dataSources can
            // hold more entries than the name index.
            ArrayExtensions.Push<IDataSource>(this.dataSources, new IDataSource[] { ds });
        }

        /// <summary>
        /// A null or blank name selects the default source; any other name looks it up in the
        /// index.
        /// </summary>
        public IDataSource _dataSource(string name)
        {
            if (name != null && !EnumHelpers._isNullOrWhiteSpace(name))
            {
                if (DictionaryExtensions.GetOrDefault<string, IDataSource>(this.dataSourcesByName, name) == null)
                    return (IDataSource)new ItemsSourceCollection(new List<object>(), (List<int>)null, new DataSchemaBuilder()._buildEmptyDataSchema());
                return DictionaryExtensions.GetOrDefault<string, IDataSource>(this.dataSourcesByName, name);
            }
            if (this.defaultDataSource == null)
                return (IDataSource)new ItemsSourceCollection(new List<object>(), (List<int>)null, new DataSchemaBuilder()._buildEmptyDataSchema());
            return this.defaultDataSource;
        }
    }
}
