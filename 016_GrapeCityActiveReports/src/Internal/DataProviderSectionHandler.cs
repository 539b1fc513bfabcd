/*
 * Builds the set of data providers for reports from a configuration section. A built-in set of
 * providers is created first. Then each Extension element with a non-empty Name and Type becomes a
 * DataProviderInfo, which either replaces the entry of the same name or is added as a new one. For
 * several database provider names, the code fills in an adapter type or a schema provider type
 * when the configuration leaves them out. Keys are compared without regard to case, so a
 * configured 'sql' replaces the built-in SQL entry. The merged entries are copied into a
 * DataProviderInfoCollection, which is the handler's result.
 */
using System;
using System.Collections.Specialized;
using System.Configuration;
using System.IO;
using System.Xml;
using GrapeCity.ActiveReports.Configuration;
using GrapeCity.ActiveReports.ReportsCore.AssemblyResources;
using GrapeCity.BI.Data;
using GrapeCity.BI.Data.DataProviders.Csv;
using GrapeCity.BI.Data.DataProviders.DataSet;
using GrapeCity.BI.Data.DataProviders.Json;
using GrapeCity.BI.Data.DataProviders.ObjectDataSource;
using GrapeCity.BI.Data.DataProviders.Testing;
using GrapeCity.BI.Data.DataProviders.Xml;
using GrapeCity.ActiveReports.ReportsCore.Data;
using GrapeCity.ActiveReports.ReportsCore.Data.DataProviders;

namespace GrapeCity.ActiveReports.Internal
{
    /// <summary>
    /// The DataProviderSectionHandler class reads the data providers
    /// configuration section.
    /// </summary>
    internal sealed partial class DataProviderSectionHandler : IConfigurationSectionHandler
    {
        #region Private Constants

        /// <summary>
        /// Element and attribute names read from each Extension entry. Attribute lookups through
        /// XmlAttributeCollection match these names exactly, including case.
        /// </summary>
        private const string ExtensionNodeName = "Extension";
        private const string NameAttributeName = "Name";
        private const string TypeAttributeName = "Type";
        private const string AdapterTypeAttributeName = "AdapterType";
        private const string SchemaProviderTypeAttributeName = "SchemaProviderType";
        private const string QueryDesignerSupportedAttributeName = "QueryDesignerSupported";
        private const string DisplayNameAttributeName = "DisplayName";
        private const string CommandTextEditorTypeName = "CommandTextEditorType";
        private const string ConnectStringEditorTypeName = "ConnectStringEditorType";

        /// <summary>
        /// Provider keys. Create compares the configured Name against several of these with ==,
        /// which is case-sensitive. Only the exact uppercase spelling receives the adapter and
        /// schema-provider defaults, even though the dictionary itself ignores case.
        /// </summary>
        private const string OdbcProviderName = "ODBC";
        private const string SqlProviderName = "SQL";
        private const string ObjectProviderName = "OBJECT";
        private const string DataSetProviderName = "DATASET";
        private const string OleDbProviderName = "OLEDB";
        private const string TestingProviderName = "TESTING";
        private const string XmlProviderName = "XML";
        private const string JsonProviderName = "JSON";
        private const string CsvProviderName = "CSV";
        private const string ExcelProviderName = "EXCEL";
        private const string MySqlProviderName = "MYSQL";
        private const string PgProviderName = "POSTGRESQL";
        private const string SqliteProviderName = "SQLITE";
        #endregion

        #region IConfigurationSectionHandler Members

        /// <summary>
        /// Creates a new <see cref="DataProviderInfoCollection"/> instance with
        /// data providers settings from configuration XML section.
        /// </summary>
        /// <param name="parent">Parent (default) configuration settings.</param>
        /// <param name="configContext">Configuration context object.</param>
        /// <param name="section">Section XML node with configuration settings.</param>
        /// <returns>An instance of <see cref="DataProviderInfoCollection"/> class.</returns>
        public object Create(object parent, object configContext, XmlNode section)
        {
            // Starting from the built-in providers means a section that names none of them still
            // yields the built-in set. Configured entries are merged into this dictionary.
            HybridDictionary defaultProviders = GetDefaultDataProviders();

            // Only direct children are visited. Comment and text nodes have names such as
            // #comment, so they fail the name check below, as do elements with other names.
            foreach (XmlNode extensionNode in section.ChildNodes)
            {
                if (extensionNode.Name != ExtensionNodeName)
                    continue;

                // An attribute lookup returns null when the attribute is absent. Each optional
                // attribute is checked for null before its Value is read.
                XmlAttribute nameAttribute = extensionNode.Attributes[NameAttributeName];
                XmlAttribute typeAttribute = extensionNode.Attributes[TypeAttributeName];
                XmlAttribute adapterTypeAttribute = extensionNode.Attributes[AdapterTypeAttributeName];
                XmlAttribute schemaProviderTypeAttribute = extensionNode.Attributes[SchemaProviderTypeAttributeName];
                XmlAttribute displayNameAttribute = extensionNode.Attributes[DisplayNameAttributeName];
                XmlAttribute commandTextEditorTypeAttribute = extensionNode.Attributes[CommandTextEditorTypeName];
                XmlAttribute connectStringEditorTypeAttribute = extensionNode.Attributes[ConnectStringEditorTypeName];

                XmlAttribute queryDesignerSupportAttribute = extensionNode.Attributes[QueryDesignerSupportedAttributeName];

                // Name and Type are required and must be non-empty. Any other attribute may be
                // missing, and the entry is then built with null for it.
                if (!IsValidAttribute(nameAttribute) || !IsValidAttribute(typeAttribute))
                    continue;

                string typeFullName = typeAttribute.Value;
                string adapterTypeFullName = adapterTypeAttribute == null ? null : adapterTypeAttribute.Value;
                string schemaProviderTypeFullName = schemaProviderTypeAttribute == null ? null : schemaProviderTypeAttribute.Value;
                string name = nameAttribute.Value;
                string displayName = displayNameAttribute == null ? null : displayNameAttribute.Value;

                bool supportQueryDesigner;
                // An explicit QueryDesignerSupported value wins when bool.TryParse accepts it, for
                // example 'True' or 'false'. A missing or unparsable value such as 'yes' falls
                // back to IsQueryDesignerSupported, which is true only for SQL and OLEDB.
                bool designerSupported = queryDesignerSupportAttribute != null && bool.TryParse(queryDesignerSupportAttribute.Value, out supportQueryDesigner) ?
                    supportQueryDesigner : IsQueryDesignerSupported(name);

                // Because Name was checked to be non-empty, this fallback keeps the display
                // caption non-empty whenever DisplayName is missing or empty.
                if (string.IsNullOrEmpty(displayName))
                {
                    displayName = name;
                }

                // Any exception while building this entry, including one from the adapter lookup
                // or a constructor, is caught below and ignored. That entry is left out and the
                // loop goes on. A built-in entry of the same name stays in place, because it is
                // removed only just before the final add.
                try
                {
                    if (!string.IsNullOrEmpty(typeFullName))
                    {
                        DataProviderInfo providerInfo;

                        // Editor types are resolved only when their attribute is non-empty, and
                        // the nine-argument constructor is used only when at least one of them is.
                        // Otherwise the shorter constructor, which takes no editor types, is used.
                        bool withCommandTextEditor = IsValidAttribute(commandTextEditorTypeAttribute);
                        bool withConnectStringEditor = IsValidAttribute(connectStringEditorTypeAttribute);

                        if (withCommandTextEditor || withConnectStringEditor)
                        {
                            Type commandTextEditorType = null;
                            if (withCommandTextEditor)
                            {
                                // Type.GetType with throwOnError false and ignoreCase true returns
                                // null for a name it cannot resolve. An unresolvable editor type
                                // therefore leaves a null editor instead of dropping the provider.
                                commandTextEditorType = Type.GetType(commandTextEditorTypeAttribute.Value, false, true);
                            }

                            Type connectStringEditorType = null;
                            if (withConnectStringEditor)
                            {
                                connectStringEditorType = Type.GetType(connectStringEditorTypeAttribute.Value, false, true);
                            }

                            providerInfo = new DataProviderInfo(
                                name,
                                typeFullName,
                                displayName,
                                commandTextEditorType,
                                connectStringEditorType,
                                designerSupported,
                                adapterTypeFullName,
                                schemaProviderTypeFullName,
                                true);
                        }
                        else
                        {
                            providerInfo = new DataProviderInfo(
                                name,
                                typeFullName,
                                displayName,
                                designerSupported,
                                adapterTypeFullName,
                                schemaProviderTypeFullName,
                                true);
                        }

                        // When the configuration for one of these database providers omits
                        // AdapterType, the adapter registered under the same name in
                        // DataProviderAdapters is used. The info is rebuilt with that adapter's
                        // assembly-qualified type name, carrying over the editor types and the
                        // parsed designer flag.
                        if (name == MySqlProviderName || name == "ORACLE" ||
                            name == PgProviderName || name == SqliteProviderName ||
                            name == "MSSQLITE")
                        {
                            if (string.IsNullOrEmpty(providerInfo.AdapterAssemblyQualifiedName))
                            {
                                var type = DataProviderAdapters.Instance.GetAdapter(name).GetType();
                                providerInfo = new DataProviderInfo(name,
                                     typeFullName,
                                     displayName,
                                     providerInfo.CommandTextEditorType,
                                     providerInfo.ConnectStringEditorType,
                                     designerSupported,
                                     type.AssemblyQualifiedName,
                                     schemaProviderTypeFullName,
                                     true);
                            }
                        }
                        // The schema-provider defaults below run after the adapter default, so
                        // each rebuild carries forward the AdapterAssemblyQualifiedName filled in
                        // above. When a default schema provider is filled in, the designer flag is
                        // passed as true, replacing the value parsed from QueryDesignerSupported.
                        // A configured SchemaProviderType keeps the parsed flag.
                        if (name == "ORACLE" && string.IsNullOrEmpty(providerInfo.SchemaProviderAssemblyQualifiedName))
                        {
                            var type = typeof(OracleSchemaProvider).AssemblyQualifiedName;
                            providerInfo
                                = new DataProviderInfo(name,
                                    typeFullName,
                                    displayName,
                                    providerInfo.CommandTextEditorType,
                                    providerInfo.ConnectStringEditorType,
                                    true,
                                    providerInfo.AdapterAssemblyQualifiedName,
                                    type,
                                    true);
                        }
                        // POSTGRESQL follows the same pattern as ORACLE, using
                        // PostgreSQLSchemaProvider when SchemaProviderType is absent.
                        if (name == PgProviderName
                            && string.IsNullOrEmpty(providerInfo.SchemaProviderAssemblyQualifiedName))
                        {
                            var type = typeof(PostgreSQLSchemaProvider).AssemblyQualifiedName;
                            providerInfo
                                = new DataProviderInfo(name,
                                    typeFullName,
                                    displayName,
                                    providerInfo.CommandTextEditorType,
                                    providerInfo.ConnectStringEditorType,
                                    true,
                                    providerInfo.AdapterAssemblyQualifiedName,
                                    type,
                                    true);
                        }
                        // SQLITE and MSSQLITE share SQLiteSchemaProvider as their default schema
                        // provider.
                        if (name == SqliteProviderName || name == "MSSQLITE")
                        {

                            if (string.IsNullOrEmpty(providerInfo.SchemaProviderAssemblyQualifiedName))
                            {
                                var type = typeof(SQLiteSchemaProvider).AssemblyQualifiedName;
                                providerInfo = new DataProviderInfo(name,
                                      typeFullName,
                                      displayName,
                                      providerInfo.CommandTextEditorType,
                                      providerInfo.ConnectStringEditorType,
                                      true,
                                      providerInfo.AdapterAssemblyQualifiedName,
                                      type,
                                      true);
                            }
                        }
                        // MYSQL receives MySQLSchemaProvider as its default schema provider.
                        if (name == MySqlProviderName && string.IsNullOrEmpty(providerInfo.SchemaProviderAssemblyQualifiedName))
                        {
                            var type = typeof(MySQLSchemaProvider).AssemblyQualifiedName;
                            providerInfo = new DataProviderInfo(name,
                                      typeFullName,
                                      displayName,
                                      providerInfo.CommandTextEditorType,
                                      providerInfo.ConnectStringEditorType,
                                      true,
                                      providerInfo.AdapterAssemblyQualifiedName,
                                      type,
                                      true);
                        }
                        // EXCEL is not in the adapter-default list above, so only its schema
                        // provider is defaulted here. Its adapter stays as configured.
                        if (name == ExcelProviderName && string.IsNullOrEmpty(providerInfo.SchemaProviderAssemblyQualifiedName))
                        {
                            var type = typeof(ExcelSchemaProvider).AssemblyQualifiedName;
                            providerInfo = new DataProviderInfo(name,
                                      typeFullName,
                                      displayName,
                                      providerInfo.CommandTextEditorType,
                                      providerInfo.ConnectStringEditorType,
                                      true,
                                      providerInfo.AdapterAssemblyQualifiedName,
                                      type,
                                      true);
                        }

                        // Because entries are replaced by name, a later Extension with the same
                        // Name in any case overrides an earlier one, and a configured entry
                        // overrides a built-in one. Removing first keeps Add from throwing on a
                        // duplicate key.
                        if (defaultProviders.Contains(name))
                            defaultProviders.Remove(name);

                        defaultProviders.Add(name, providerInfo);
                    }
                }
                catch (Exception)
                {
                }
            }

            // The result holds the built-in providers that were not replaced, plus every accepted
            // configured one. The parent argument is not read, so entries from an outer
            // configuration level are not merged in.
            DataProviderInfoCollection dataProviders = new DataProviderInfoCollection();

            foreach (DataProviderInfo providerInfo in defaultProviders.Values)
            {
                dataProviders.Add(providerInfo);
            }

            return dataProviders;
        }

        #endregion

        /// <summary>
        /// Returns true only for a non-null attribute with a non-empty value. A present but empty
        /// attribute such as Name="" counts as missing.
        /// </summary>
        private static bool IsValidAttribute(XmlAttribute attribute)
        {
            return !string.IsNullOrEmpty(attribute?.Value);
        }

        /// <summary>
        /// Supplies the designer flag when the configuration gives none. It is a case-insensitive
        /// match on SQL or OLEDB, so 'Sql' gives true and 'ODBC' gives false.
        /// </summary>
        private bool IsQueryDesignerSupported(string providerName)
        {
            return string.Equals(providerName, SqlProviderName, StringComparison.InvariantCultureIgnoreCase) ||
                   string.Equals(providerName, OleDbProviderName, StringComparison.InvariantCultureIgnoreCase);
        }

        internal static HybridDictionary GetDefaultDataProviders()
        {
            // The capacity of 9 matches the nine built-in entries. The second argument makes keys
            // case-insensitive, which lets configured names replace these entries regardless of
            // case.
            HybridDictionary defaultProviders = new HybridDictionary(9, true);

            // SQL, OLEDB and ODBC refer to framework provider types whose assemblies may be
            // unavailable at run time. They are added through Suppress with the type-load and file
            // exception types, while the other six are added directly.
            Suppress<TypeLoadException, FileNotFoundException, FileLoadException>(() => defaultProviders.Add(SqlProviderName, new DataProviderInfo(
                SqlProviderName,
                typeof(System.Data.SqlClient.SqlClientFactory).AssemblyQualifiedName,
                CommonResources.SqlDataProviderCaption,
                true,
                null,
                typeof(MssqlSchemaProvider).AssemblyQualifiedName)));
            Suppress<TypeLoadException, FileNotFoundException, FileLoadException>(() =>
                defaultProviders.Add(OleDbProviderName, new DataProviderInfo(OleDbProviderName,
                    typeof(System.Data.OleDb.OleDbFactory).AssemblyQualifiedName,
                    CommonResources.OleDbDataProviderCaption, true, null,
                    typeof(OleDbSchemaProvider).AssemblyQualifiedName)));

            // TESTING uses a fixed caption instead of a resource string and has no schema
            // provider.
            defaultProviders.Add(TestingProviderName, new DataProviderInfo(
                                     TestingProviderName,
                                     typeof(TestingDataProviderFactory).AssemblyQualifiedName,
                                     "Testing",
                                     false, null, null));

            Suppress<TypeLoadException, FileNotFoundException, FileLoadException>(() =>
                defaultProviders.Add(OdbcProviderName, new DataProviderInfo(
                    OdbcProviderName,
                    typeof(System.Data.Odbc.OdbcFactory).AssemblyQualifiedName,
                    CommonResources.OdbcDataProviderCaption, false, null, null)));

            // XML is the only directly added provider with a schema provider, the generic
            // DbSchemaProvider. JSON, DATASET, OBJECT and CSV use the four-argument constructor.
            defaultProviders.Add(XmlProviderName, new DataProviderInfo(
                XmlProviderName,
                typeof(XmlDataProviderFactory).AssemblyQualifiedName,
                CommonResources.XmlDataProviderCaption, true, null,
                typeof(DbSchemaProvider).AssemblyQualifiedName));
            defaultProviders.Add(JsonProviderName, new DataProviderInfo(
                JsonProviderName,
                typeof(JsonDataProviderFactory).AssemblyQualifiedName,
                CommonResources.JsonDataProviderCaption, true));
            defaultProviders.Add(DataSetProviderName, new DataProviderInfo(
                DataSetProviderName,
                typeof(DataSetDataProviderFactory).AssemblyQualifiedName,
                CommonResources.DatasetDataProviderCaption, false));
            defaultProviders.Add(ObjectProviderName, new DataProviderInfo(
                ObjectProviderName,
                typeof(ObjectDataProviderFactory).AssemblyQualifiedName,
                CommonResources.ObjectDataProviderCaption, false));
            defaultProviders.Add(CsvProviderName, new DataProviderInfo(
                CsvProviderName,
                typeof(CsvDataProviderFactory).AssemblyQualifiedName,
                CommonResources.CsvDataProviderCaption, false));
            return defaultProviders;
        }

        /// <summary>
        /// Adds EXCEL, MYSQL, POSTGRESQL and SQLITE to the built-in set. Their factory types are
        /// given as assembly-qualified name strings instead of typeof, so building this dictionary
        /// does not load those assemblies. Create starts from GetDefaultDataProviders, not this
        /// method, so these four enter its result only when configured.
        /// </summary>
        internal static HybridDictionary GetDefaultAndAdditionalDataProviders()
        {
            // Assembly name prefix that is joined into the Excel factory's type name string below.
            string assemblyName = "VELROVEX";
            HybridDictionary providers = GetDefaultDataProviders();
            // Add throws on a duplicate key. That cannot happen here, because none of these four
            // names is among the built-in keys.
            providers.Add(ExcelProviderName, new DataProviderInfo(ExcelProviderName,
              $"GrapeCity.ActiveReports.Core.DataProviders.Excel.ExcelDataProviderFactory, {assemblyName}.ActiveReports.Core.DataProviders.Excel",
               CommonResources.ExcelDataProviderCaption, false, null, typeof(ExcelSchemaProvider).AssemblyQualifiedName));
            providers.Add(MySqlProviderName, new DataProviderInfo(MySqlProviderName,
              $"MySqlConnector.MySqlConnectorFactory, MySqlConnector", CommonResources.MySqlDataProviderCaption, false));
            providers.Add(PgProviderName, new DataProviderInfo(PgProviderName,
              $"Npgsql.NpgsqlFactory, Npgsql", CommonResources.PgDataProviderCaption, false));
            providers.Add(SqliteProviderName, new DataProviderInfo(SqliteProviderName,
              $"System.Data.SQLite.SQLiteFactory, System.Data.SQLite", CommonResources.SqliteDataProviderCaption, false));
            return providers;
        }
    }
}
