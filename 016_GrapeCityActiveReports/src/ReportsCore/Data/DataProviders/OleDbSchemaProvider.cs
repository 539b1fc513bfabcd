/*
 * Builds a database schema description (tables and views, their typed columns, primary-key flags
 * and foreign keys) from the schema rowsets of an already open OLE DB connection. GetSchema is the
 * single entry point: it runs the private readers for primary keys, columns, tables and foreign
 * keys, then joins their flat row records by schema-qualified table name. Primary keys must be
 * read before columns so each column can be flagged, and tables must exist before foreign keys can
 * be resolved against them. Each reader turns a provider failure into an empty result, so a
 * provider that lacks a rowset yields a smaller schema.
 */
using GrapeCity.ActiveReports.Extensibility.Data;
using GrapeCity.ActiveReports.Extensibility.Data.SchemaModel;
using GrapeCity.ActiveReports.Internal;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Globalization;
using System.Linq;

namespace GrapeCity.ActiveReports.ReportsCore.Data.DataProviders
{
    /// <summary>
    /// Implements IDbSchemaProvider for OLE DB connections; it keeps no state, so every call
    /// re-queries the connection.
    /// </summary>
    public class OleDbSchemaProvider : IDbSchemaProvider
    {
        /// <summary>
        /// Requires an open connection and throws InvalidOperationException otherwise. The
        /// connection is only read, never opened or closed.
        /// </summary>
        public DataSchema GetSchema(DbConnection connection)
        {
            var conn = connection as OleDbConnection;

            if (conn.State != System.Data.ConnectionState.Open)
            {
                throw new InvalidOperationException("The connection is not open.");
            }

            // Collects primary-key columns per table into a set, so composite keys work. For
            // example, rows (Orders, OrderId) and (Orders, LineNo) give Orders → {OrderId,
            // LineNo}.
            var primaryKeys = GetPrimaryKeys(conn)
                .GroupBy(pk => new DbName(pk.TableName, pk.TableSchema), pk => pk.ColumnName)
                .ToDictionary(g => g.Key, g => new HashSet<string>(g));

            // Groups columns by table and flags each one as a key column when its table has a key
            // set that contains the column's name; tables without a key get no flagged columns.
            var columns = GetColumns(conn)
                .Select(c => new { c, table = new DbName(c.Table, c.Schema) })
                .Select(a => new { a.table, column = new Column(a.c.Name, a.c.DataType, primaryKeys.ContainsKey(a.table) && primaryKeys[a.table].Contains(a.c.Name)) })
                .GroupBy(x => x.table, x => x.column)
                .ToDictionary(x => x.Key, x => x.AsEnumerable());

            // Keeps only rows the table reader classified as Table or View, gives a table with no
            // column rows an empty column list, and indexes the result by name. ToDictionary
            // throws if two tables yield keys that compare equal.
            var tables = GetTableSchema(conn)
                .Select(t => new { t, name = new DbName(t.Name, t.Schema) })
                .Select(t => new Table(t.name, t.t.TableType == DbTableType.View ? TableType.View : TableType.Table, columns.ContainsKey(t.name) ? columns[t.name] : Enumerable.Empty<Column>()))
                .ToDictionary(x => x.Name);

            // Resolves both ends of each constraint against the table dictionary and drops any
            // foreign key whose source or target table is not in it. The key columns are then
            // picked from each table's own column list, so they come out in the table's column
            // order, not in the order of the relation pairs.
            var foreignKeys = GetForeignKeys(conn)
                .Select(k => new { k, source = Get(tables, new DbName(k.SourceTableName, k.SourceTableSchema)) })
                .Select(k => new { k, target = Get(tables, new DbName(k.k.TargetTableName, k.k.TargetTableSchema)) })
                .Where(a => a.k.source != null && a.target != null)
                .Select(a => new
                {
                    a,
                    t = new
                    {
                        source = a.k.source,
                        target = a.target,
                        sourceColumns = new HashSet<string>(a.k.k.Relations.Select(r => r.Source)),
                        targetColumns = new HashSet<string>(a.k.k.Relations.Select(r => r.Target))
                    }
                })
                .Select(a => new ForeignKey(a.t.source, a.t.target,
                    from column in a.t.source.Columns
                    where a.t.sourceColumns.Contains(column.Name)
                    select column,
                    from column in a.t.target.Columns
                    where a.t.targetColumns.Contains(column.Name)
                    select column));

            // Only tables.Values is passed, so the name keys used for joining are not part of the
            // result.
            return new DataSchema(tables.Values, foreignKeys);
        }

        /// <summary>
        /// Looks up a key and returns null when it is absent instead of throwing, which lets the
        /// foreign-key query filter out unresolved tables.
        /// </summary>
        private static TValue Get<TKey, TValue>(IDictionary<TKey, TValue> dictionary, TKey key) where TValue : class
        {
            return dictionary.TryGetValue(key, out var value) ? value : null;
        }

        /// <summary>
        /// Reads the Tables rowset into TableRef records; any exception, including one from the
        /// schema query, gives an empty sequence.
        /// </summary>
        private static IEnumerable<TableRef> GetTableSchema(OleDbConnection connection)
        {
            if (connection == null)
            {
                throw new ArgumentNullException(nameof(connection));
            }

            try
            {
                // Passing null restrictions asks for every table the provider reports.
                var schema = connection.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, null);

                if (schema == null)
                {
                    return Enumerable.Empty<TableRef>();
                }

                // ToList runs the query inside the try, so errors from reading row fields are
                // caught here rather than when the caller enumerates. Rows whose type is neither
                // TABLE nor VIEW are filtered out. The DESCRIPTION value is read but not carried
                // into the TableRef.
                return schema.Rows
                    .Cast<DataRow>()
                    .Select(row => new { row, type = ResolveDbTableType(Convert.ToString(row["TABLE_TYPE"], InvariantCulture)) })
                    .Where(a => a.type == DbTableType.Table || a.type == DbTableType.View)
                    .Select(a => new { a, data = new { schema = Convert.ToString(a.row["TABLE_SCHEMA"], InvariantCulture), name = Convert.ToString(a.row["TABLE_NAME"], InvariantCulture), description = Convert.ToString(a.row["DESCRIPTION"], InvariantCulture) } })
                    .Select(a => new TableRef(a.data.schema, a.data.name, a.a.type))
                    .ToList();
            }
            catch
            {
                return Enumerable.Empty<TableRef>();
            }
        }

        /// <summary>
        /// Reads the Columns rowset into ColumnRef records whose CLR type comes from the provider's
        /// data-type list. Here the schema query runs before the try block, so an exception it
        /// throws reaches the caller.
        /// </summary>
        private static IEnumerable<ColumnRef> GetColumns(OleDbConnection connection)
        {
            if (connection == null)
            {
                throw new ArgumentNullException(nameof(connection));
            }

            var schema = connection.GetOleDbSchemaTable(OleDbSchemaGuid.Columns, null);

            if (schema == null)
            {
                return Enumerable.Empty<ColumnRef>();
            }

            // The type map is built once per call and shared by every column row.
            var dataTypes = ResolveProviderTypes(connection);

            // DATA_TYPE is looked up as a string key in the map. A code the map lacks becomes
            // typeof(object), while a mapped entry whose type name did not resolve carries a null
            // type.
            Func<string, Type> resolveType = type => dataTypes.ContainsKey(type) ? dataTypes[type].DataType : typeof(object);

            try
            {
                // Each row becomes one column record. ToList forces evaluation inside the try so
                // that conversion errors land in the catch.
                return (from DataRow row in schema.Rows
                        select new { row, data = new { schema = Convert.ToString(row["TABLE_SCHEMA"], InvariantCulture), table = Convert.ToString(row["TABLE_NAME"], InvariantCulture), name = Convert.ToString(row["COLUMN_NAME"], InvariantCulture), type = Convert.ToString(row["DATA_TYPE"], InvariantCulture) } }
                        into a
                        select new ColumnRef(a.data.schema, a.data.table, a.data.name, resolveType(a.data.type))).ToList();
            }
            catch
            {
                return Enumerable.Empty<ColumnRef>();
            }
        }

        /// <summary>
        /// Maps each NativeDataType value, as a string, to the provider's type name and CLR type
        /// from the DataTypes metadata collection.
        /// </summary>
        private static IDictionary<string, ProviderTypeInfo> ResolveProviderTypes(OleDbConnection connection)
        {
            if (connection == null)
            {
                throw new ArgumentNullException(nameof(connection));
            }

            var result = new Dictionary<string, ProviderTypeInfo>();
            try
            {
                // An exception while reading the collection is swallowed, so the method returns
                // whatever entries were added before it, possibly none.
                foreach (DataRow dataTypeInfo in connection.GetSchema("DataTypes").Rows)
                {
                    var type = Convert.ToString(dataTypeInfo["NativeDataType"], InvariantCulture);
                    // Only the first row for a given native type code is kept; later rows with the
                    // same code are skipped, because Add would otherwise throw.
                    if (result.ContainsKey(type) == false)
                    {
                        var typeName = Convert.ToString(dataTypeInfo["TypeName"], InvariantCulture);
                        var dataType = Convert.ToString(dataTypeInfo["DataType"], InvariantCulture);
                        result.Add(type, new ProviderTypeInfo(type, typeName, dataType));
                    }
                }
            }
            catch (Exception)
            {
            }

            return result;
        }

        /// <summary>
        /// Reads the Primary_Keys rowset as one record per key column; failures yield an empty
        /// sequence, so every column then counts as a non-key column.
        /// </summary>
        private static IEnumerable<PrimaryKeyRef> GetPrimaryKeys(OleDbConnection connection)
        {
            if (connection == null)
            {
                throw new ArgumentNullException(nameof(connection));
            }

            try
            {
                var schema = connection.GetOleDbSchemaTable(
                    OleDbSchemaGuid.Primary_Keys,
                    null);

                if (schema == null)
                {
                    return Enumerable.Empty<PrimaryKeyRef>();
                }

                // Composite keys produce several records with the same table; GetSchema does the
                // grouping.
                return schema.Rows
                    .Cast<DataRow>()
                    .Select(row => new { row, data = new { tableSchema = Convert.ToString(row["TABLE_SCHEMA"], InvariantCulture), tableName = Convert.ToString(row["TABLE_NAME"], InvariantCulture), columnName = Convert.ToString(row["COLUMN_NAME"], InvariantCulture) } })
                    .Select(a => new PrimaryKeyRef(a.data.tableSchema, a.data.tableName, a.data.columnName))
                    .ToList();
            }
            catch
            {
                return Enumerable.Empty<PrimaryKeyRef>();
            }
        }

        /// <summary>
        /// Reads the Foreign_Keys rowset, which holds one row per column pair, and folds the rows
        /// into one record per constraint.
        /// </summary>
        private static IEnumerable<ForeignKeyRef> GetForeignKeys(OleDbConnection connection)
        {
            if (connection == null)
            {
                throw new ArgumentNullException(nameof(connection));
            }

            try
            {
                var schema = connection.GetOleDbSchemaTable(OleDbSchemaGuid.Foreign_Keys, null);

                if (schema == null)
                {
                    return Enumerable.Empty<ForeignKeyRef>();
                }

                // Grouping by constraint name plus source and target table merges the rows of one
                // multi-column key. For example, two FK_Order rows (CustId→Id, Region→Region)
                // become one ForeignKeyRef with two relation pairs.
                return (from DataRow row in schema.Rows
                        select new
                        {
                            row,
                            data = new
                            {
                                name = Convert.ToString(row["FK_NAME"], InvariantCulture),
                                sourceTableSchema = Convert.ToString(row["FK_TABLE_SCHEMA"], InvariantCulture),
                                sourceTableName = Convert.ToString(row["FK_TABLE_NAME"], InvariantCulture),
                                sourceColumn = Convert.ToString(row["FK_COLUMN_NAME"], InvariantCulture),
                                targetTableSchema = Convert.ToString(row["PK_TABLE_SCHEMA"], InvariantCulture),
                                targetTableName = Convert.ToString(row["PK_TABLE_NAME"], InvariantCulture),
                                targetColumn = Convert.ToString(row["PK_COLUMN_NAME"], InvariantCulture)
                            }
                        }
                            into a
                            group a.data by new
                            {
                                a.data.name,
                                a.data.sourceTableSchema,
                                a.data.sourceTableName,
                                a.data.targetTableSchema,
                                a.data.targetTableName
                            }
                            into constraint
                            select new ForeignKeyRef(constraint.Key.name,
                                constraint.Key.sourceTableSchema, constraint.Key.sourceTableName, constraint.Key.targetTableSchema, constraint.Key.targetTableName,
                                from relation in constraint
                                select new ForeignKeyRef.RelationPair(relation.sourceColumn, relation.targetColumn))).ToList();
            }
            catch
            {
                return Enumerable.Empty<ForeignKeyRef>();
            }
        }

        /// <summary>
        /// Every field conversion uses the invariant culture, so the string values do not depend on
        /// the current thread's culture.
        /// </summary>
        private static CultureInfo InvariantCulture => CultureInfo.InvariantCulture;

        /// <summary>
        /// Classifies a TABLE_TYPE value case-insensitively; "view" becomes "VIEW" and maps to
        /// View. Any other value maps to Unknown, and null throws.
        /// </summary>
        private static DbTableType ResolveDbTableType(string value)
        {
            if (value == null)
            {
                throw new ArgumentNullException(nameof(value));
            }

            switch (value.ToUpperInvariant())
            {
                case "TABLE": return DbTableType.Table;
                case "VIEW": return DbTableType.View;
                default: return DbTableType.Unknown;
            }
        }

        /// <summary>
        /// Names the columns of the OLE DB Tables rowset; the readers above spell the same names as
        /// literals.
        /// </summary>
        private static class OleDbTableColumns
        {
            public const string Schema = "TABLE_SCHEMA";
            public const string Name = "TABLE_NAME";
            public const string Type = "TABLE_TYPE";
            public const string Description = "DESCRIPTION";
        }

        /// <summary>
        /// Names the columns of the OLE DB Columns rowset read by GetColumns.
        /// </summary>
        private static class OleDbColumnColumns
        {
            public const string SchemaName = "TABLE_SCHEMA";
            public const string TableName = "TABLE_NAME";
            public const string ColumnName = "COLUMN_NAME";
            public const string DataType = "DATA_TYPE";
        }

        /// <summary>
        /// Names the columns of the DataTypes metadata collection read by ResolveProviderTypes.
        /// </summary>
        private static class OleDbProviderTypeColumns
        {
            public const string NativeDataType = "NativeDataType";
            public const string TypeName = "TypeName";
            public const string DataType = "DataType";
        }

        /// <summary>
        /// Names the columns of the Primary_Keys rowset read by GetPrimaryKeys.
        /// </summary>
        private static class OleDbPrimaryKeyColumns
        {
            public const string TableSchema = "TABLE_SCHEMA";
            public const string TableName = "TABLE_NAME";
            public const string ColumnName = "COLUMN_NAME";
        }

        /// <summary>
        /// Names the columns of the Foreign_Keys rowset; PK_NAME is listed here, but the reader
        /// does not use it.
        /// </summary>
        private static class OleDbForeignKeyColumns
        {
            public const string Name = "FK_NAME";
            public const string TableSchema = "FK_TABLE_SCHEMA";
            public const string TableName = "FK_TABLE_NAME";
            public const string ColumnName = "FK_COLUMN_NAME";
            public const string ReferencedKeyName = "PK_NAME";
            public const string ReferencedTableSchema = "PK_TABLE_SCHEMA";
            public const string ReferencedTableName = "PK_TABLE_NAME";
            public const string ReferencedColumnName = "PK_COLUMN_NAME";
        }

        /// <summary>
        /// Unknown covers every TABLE_TYPE other than TABLE and VIEW, such as system tables, and
        /// such rows are dropped.
        /// </summary>
        private enum DbTableType
        {
            Table,
            View,
            Unknown
        }

        /// <summary>
        /// Holds one row of the Tables rowset after classification.
        /// </summary>
        private struct TableRef
        {
            public readonly string Schema;
            public readonly string Name;
            public readonly DbTableType TableType;

            public TableRef(string schema, string name, DbTableType type)
            {
                Schema = schema;
                Name = name;
                TableType = type;
            }
        }

        /// <summary>
        /// Holds one Columns-rowset row with its CLR type already resolved.
        /// </summary>
        private struct ColumnRef
        {
            public readonly string Schema;
            public readonly string Table;
            public readonly string Name;
            public readonly Type DataType;

            public ColumnRef(string schema, string table, string name, Type dataType)
            {
                Schema = schema;
                Table = table;
                Name = name;
                DataType = dataType;
            }
        }

        /// <summary>
        /// Holds one DataTypes entry; TypeCode is the native type code as text, the key that
        /// matches a column's DATA_TYPE.
        /// </summary>
        private struct ProviderTypeInfo
        {
            public readonly string TypeCode;
            public readonly string ProviderType;
            public readonly Type DataType;

            /// <summary>
            /// Resolves the CLR type name with throwOnError false, so a name that cannot be loaded
            /// gives a null DataType instead of an exception.
            /// </summary>
            public ProviderTypeInfo(string typeCode, string providerType, string dataType)
                : this(typeCode, providerType, Type.GetType(dataType, false)) { }

            public ProviderTypeInfo(string typeCode, string providerType, Type dataType)
            {
                TypeCode = typeCode;
                ProviderType = providerType;
                DataType = dataType;
            }
        }

        /// <summary>
        /// Holds one key column of one table; a composite key spans several instances.
        /// </summary>
        private struct PrimaryKeyRef
        {
            public readonly string TableSchema;
            public readonly string TableName;
            public readonly string ColumnName;

            public PrimaryKeyRef(string tableSchema, string tableName, string columnName)
            {
                TableSchema = tableSchema;
                TableName = tableName;
                ColumnName = columnName;
            }
        }

        /// <summary>
        /// Holds one foreign-key constraint with its table names and its ordered source-to-target
        /// column pairs.
        /// </summary>
        private struct ForeignKeyRef
        {
            public readonly string Name;
            public readonly string SourceTableSchema;
            public readonly string SourceTableName;
            public readonly string TargetTableSchema;
            public readonly string TargetTableName;
            /// <summary>
            /// Holds the grouped query results; they are enumerated again each time GetSchema reads
            /// the source or target column names.
            /// </summary>
            public readonly IEnumerable<RelationPair> Relations;

            public ForeignKeyRef(string name, string sourceTableSchema, string sourceTableName, string targetTableSchema, string targetTableName, IEnumerable<RelationPair> relations)
            {
                Name = name;
                SourceTableSchema = sourceTableSchema;
                SourceTableName = sourceTableName;
                TargetTableSchema = targetTableSchema;
                TargetTableName = targetTableName;
                Relations = relations;
            }

            /// <summary>
            /// Holds one matched column pair, from the referencing column to the referenced column.
            /// </summary>
            public struct RelationPair
            {
                public readonly string Source;
                public readonly string Target;

                public RelationPair(string source, string target)
                {
                    Source = source;
                    Target = target;
                }
            }
        }
    }
}
