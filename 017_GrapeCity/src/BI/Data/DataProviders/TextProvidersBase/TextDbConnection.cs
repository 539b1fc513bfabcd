namespace GrapeCity.BI.Data.DataProviders.TextProvidersBase
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using System.Text;

    /// <summary>
    /// Represents an instance of a text data connection.
    /// </summary>
    /// <remarks>
    /// This class is extended from the class <see cref="DbConnection"/> with no additional features.
    /// </remarks>
    public abstract class TextDbConnection : DbConnection, IDataSourceLocatorEnabled
    {
        /// <summary>
        /// Starts as ConnectionState.Closed, the enum's default, until Open is called.
        /// </summary>
        private ConnectionState state;
        /// <summary>
        /// Null until first assigned, so the getter can return null on a new connection; only
        /// assignments go through the null-to-empty mapping.
        /// </summary>
        private string connectionString;
        private Action<LocateDataSourceArgs> locateDataSource;

        /// <summary>
        /// Gets or sets the connection string. Assigning null stores an empty string.
        /// </summary>
        public override string ConnectionString
        {
            get => connectionString;
            set => connectionString = value ?? string.Empty;
        }

        /// <summary>
        /// Opens a database connection with the settings specified in the
        /// <see cref="ConnectionString"/>.
        /// </summary>
        public override void Open()
        {
            // Only flips the state; the connection string is not read or checked, and calling Open
            // twice is harmless.
            state = ConnectionState.Open;
        }

        /// <summary>
        /// Closes the connection to the database.
        /// This is the preferred method of closing any open connection.
        /// </summary>
        /// <remarks>
        /// This method also disposes the connection object as well.
        /// </remarks>
        public override void Close()
        {
            // The state is set before disposing, so State already reads Closed while Dispose runs;
            // nothing stops a later Open from setting it back to Open.
            state = ConnectionState.Closed;
            Dispose();
        }

        /// <summary>
        /// Gets the current state of the connection.
        /// </summary>
        public override ConnectionState State => state;

        /// <summary>
        /// Gets the name of the current database or the database to be used after a connection is opened.
        /// </summary>
        public override string Database => throw new NotImplementedException();

        /// <summary>
        /// Gets the name of the database server to which to connect.
        /// </summary>
        public override string DataSource => throw new NotImplementedException();

        /// <summary>
        /// Gets a string that represents the version of the server to which the object is connected.
        /// </summary>
        public override string ServerVersion => throw new NotImplementedException();

        /// <summary>
        /// No operation.
        /// </summary>
        /// <remarks>This class does not support transactions.</remarks>
        /// <param name="isolationLevel">Ignored parameter.</param>
        /// <returns>Does not return. An exception is always thrown.</returns>
        /// <exception cref="NotSupportedException">This class does not support transactions.</exception>
        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// No operation.
        /// </summary>
        /// <param name="databaseName">Ignored parameter.</param>
        /// <exception cref="NotSupportedException">This class does not support changing database.</exception>
        public override void ChangeDatabase(string databaseName)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Delegate to locate the desired data source instance.
        /// </summary>
        /// <value>
        /// A nullable instance.
        /// When set to <see langword="null" />, the locating process will
        /// be skipped.
        /// When set to a valid delegate instance, the locating process will
        /// be invoked and the delegate instance will be called to locate the
        /// desired data source.
        /// </value>
        public Action<LocateDataSourceArgs> LocateDataSource
        {
            get => locateDataSource;
            set => locateDataSource = value;
        }

        /// <summary>
        /// Gets schema information for the data source of connection.
        /// </summary>
        /// <returns>A <see cref="DataTable"/> that contains schema information.</returns>
        public override DataTable GetSchema()
        {
            // With no arguments the caller gets the list of collection names.
            return GetSchema(Collections.MetaData);
        }

        /// <summary>
        /// Gets schema information based on collection name for the data source.
        /// </summary>
        /// <param name="collectionName">Specifies the name of the collection, or table, when an array is returned.</param>
        /// <returns>The data table that contains schema information.</returns>
        public override DataTable GetSchema(string collectionName)
        {
            // An empty array, not null, is passed; the Columns branch then finds no table name and
            // uses null.
            return GetSchema(collectionName, Array.Empty<string>());
        }

        /// <summary>
        /// Gets schema information based on collection name and restriction values for the data source.
        /// </summary>
        /// <param name="collectionName">Specifies the name of the collection, or table, when an array is returned.</param>
        /// <param name="restrictionValues">
        /// Specifies a set of restriction values for the requested schema.
        /// This can be null if no restriction values are required.
        /// </param>
        /// <returns>The data table that contains schema information.</returns>
        public override DataTable GetSchema(string collectionName, string[] restrictionValues)
        {
            // Matching is an ordinal, case-sensitive string switch, so "tables" is not "Tables".
            // Any other name goes to the base DbConnection.GetSchema, which throws
            // NotSupportedException.
            switch (collectionName)
            {
                case Collections.MetaData:
                    {
                        DataTable dt = new DataTable();
                        // Columns added without a type hold strings.
                        dt.Columns.Add("CollectionName");
                        foreach (var name in GetSchemaCollections())
                            dt.Rows.Add(name);
                        return dt;
                    }
                case Collections.Tables:
                    {
                        DataTable dt = new DataTable();
                        dt.Columns.Add("TABLE_NAME");
                        foreach (var name in GetSchemaTables())
                            dt.Rows.Add(name);
                        return dt;
                    }
                case Collections.Columns:
                    {
                        // Only the first restriction value is used, as the table name. With a null
                        // or empty array the provider is asked for null, and TABLE_NAME is stored
                        // as DBNull in every row.
                        string tableName = restrictionValues != null && restrictionValues.Length >= 1 ? restrictionValues[0] : null;
                        var columns = GetSchemaTableColumns(tableName);
                        DataTable dt = new DataTable();
                        dt.Columns.Add("TABLE_NAME");
                        dt.Columns.Add("COLUMN_NAME");
                        // This column holds System.Type objects, not type names, so consumers get
                        // a Type back from the cell.
                        dt.Columns.Add("DATA_TYPE", typeof(Type));
                        // Uses ColumnInfo.Deconstruct; rows keep the order of the provider's
                        // array.
                        foreach (var (name, type) in columns)
                            dt.Rows.Add(tableName, name, type);
                        return dt;
                    }
                case Collections.ForeignKeys:
                    {
                        DataTable dt = new DataTable();
                        // These names must be used exactly as written by consumers; unlike the
                        // other collections they are not upper-case.
                        dt.Columns.Add("SourceTable");
                        dt.Columns.Add("DestinationTable");
                        dt.Columns.Add("COLUMN_NAME");
                        // One row per foreign key, in the order the provider returns them;
                        // duplicates are not removed.
                        foreach (var foreignKey in GetSchemaForeignKeys())
                            dt.Rows.Add(foreignKey.SourceName, foreignKey.DestinationName, foreignKey.ColumnName);
                        return dt;
                    }
            }
            return base.GetSchema(collectionName, restrictionValues);
        }

        /// <summary>
        /// Returns a list with all the names of the available collections.
        /// </summary>
        /// <returns>All the names of the available collections</returns>
        protected virtual string[] GetSchemaCollections() => new[] { "MetaDataCollections", "Tables", "Columns", "Foreign Keys" };

        /// <summary>
        /// Returns a list with the names of all tables.
        /// </summary>
        /// <remarks>
        /// Should be overridden be an actual data provider.
        /// </remarks>
        /// <returns>List of the names of all tables.</returns>
        protected virtual string[] GetSchemaTables() => Array.Empty<string>();

        /// <summary>
        /// Returns a list of <see cref="ColumnInfo"/> for each column inside a table.
        /// </summary>
        /// <param name="tableName">The name of the table to retrieve.</param>
        /// <returns>Array of <see cref="ColumnInfo"/> for all columns from the table <paramref name="tableName"/>.</returns>
        /// <remarks>
        /// Should be overridden be an actual data provider.
        /// </remarks>
        protected virtual ColumnInfo[] GetSchemaTableColumns(string tableName) => Array.Empty<ColumnInfo>();

        /// <summary>
        /// Returns a list of <see cref="ForeignKeyInfo"/> for each foreign key.
        /// </summary>
        /// <returns>Array of <see cref="ForeignKeyInfo"/> for all foreign keys.</returns>
        /// <remarks>
        /// Should be overridden be an actual data provider.
        /// </remarks>
        protected virtual ForeignKeyInfo[] GetSchemaForeignKeys() => Array.Empty<ForeignKeyInfo>();

        /// <summary>
        /// Represents a set of simple constants to be used
        /// with the method <see cref="TextDbConnection.GetSchema(string)"/>,
        /// <see cref="TextDbConnection.GetSchema(string, string[])"/>, etc.
        /// </summary>
        protected static class Collections
        {
            /// <summary>
            /// Represent a table with the names of the available collections.
            /// </summary>
            public const string MetaData = "MetaDataCollections";

            /// <summary>
            /// Represent a table with the names of all tables.
            /// </summary>
            public const string Tables = "Tables";

            /// <summary>
            /// Represent a table with all the columns inside a table.
            /// </summary>
            public const string Columns = "Columns";

            /// <summary>
            /// Represent a table with all the foreign keys.
            /// </summary>
            public const string ForeignKeys = "Foreign Keys";
        }

        /// <summary>
        /// Represents a combination of the name and data type of a column inside a table.
        /// </summary>
        protected struct ColumnInfo : IEquatable<ColumnInfo>
        {
            /// <summary>
            /// The name of the column.
            /// </summary>
            public readonly string Name;

            /// <summary>
            /// The data type of the column.
            /// </summary>
            public readonly Type DataType;

            /// <summary>
            /// Instantiate a new <see cref="ColumnInfo"/> type
            /// with its <see cref="ColumnInfo.Name"/> and <see cref="ColumnInfo.DataType"/>
            /// properties set to <paramref name="Name"/> and <paramref name="DataType"/>
            /// respectively.
            /// </summary>
            public ColumnInfo(string Name, Type DataType)
            {
                // No null checks; either field may be null, and equality and hashing treat null as
                // a normal value.
                this.Name = Name;
                this.DataType = DataType;
            }

            /// <summary>
            /// Converts the value of this instance to string.
            /// </summary>
            public override readonly string ToString()
            {
                // Example output: "ColumnInfo { Name = Id, DataType = System.Int32 }".
                StringBuilder builder = new StringBuilder();
                builder.Append(nameof(ColumnInfo))
                    .Append(' ')
                    .Append('{');
                // PrintMembers always returns true, so a space always precedes the closing brace.
                if (PrintMembers(builder))
                    builder.Append(' ');
                builder.Append('}');
                return builder.ToString();
            }

            /// <summary>
            /// A null Name or DataType appends nothing, giving "Name = , DataType = ".
            /// </summary>
            private readonly bool PrintMembers(StringBuilder builder)
            {
                builder.Append(nameof(Name));
                builder.Append(" = ");
                builder.Append(Name);
                builder.Append(", ");
                builder.Append(nameof(DataType));
                builder.Append(" = ");
                builder.Append(DataType);
                return true;
            }

            /// <summary>
            /// Checks to determine if two instances of <see cref="ColumnInfo"/> are not equal.
            /// </summary>
            public static bool operator !=(ColumnInfo left, ColumnInfo right) => !(left == right);

            /// <summary>
            /// Checks to determine equality between two instances of <see cref="ColumnInfo"/>.
            /// </summary>
            public static bool operator ==(ColumnInfo left, ColumnInfo right) => left.Equals(right);

            /// <summary>
            /// Gets a hash code for this value.
            /// </summary>
            public override readonly int GetHashCode() => (EqualityComparer<string>.Default.GetHashCode(Name) * -1521134295) + EqualityComparer<Type>.Default.GetHashCode(DataType);

            /// <summary>
            /// Determines equality between this instance and a specified object.
            /// </summary>
            public override readonly bool Equals(object obj) => obj is ColumnInfo info && Equals(info);

            /// <summary>
            /// Determines equality between this instance and a specified <see cref="ColumnInfo"/>.
            /// </summary>
            public readonly bool Equals(ColumnInfo other) => EqualityComparer<string>.Default.Equals(Name, other.Name) && EqualityComparer<Type>.Default.Equals(DataType, other.DataType);

            /// <summary>
            /// Deconstructs this instance into its individual fields.
            /// </summary>
            public readonly void Deconstruct(out string Name, out Type DataType)
            {
                // Lets GetSchema write foreach (var (name, type) in columns).
                Name = this.Name;
                DataType = this.DataType;
            }
        }

        /// <summary>
        /// Represents a combination of the source and destination table names of a foreign key, and the column name referenced.
        /// </summary>
        protected struct ForeignKeyInfo: IEquatable<ForeignKeyInfo>
        {
            /// <summary>
            /// The source table's name.
            /// </summary>
            public string SourceName;

            /// <summary>
            /// The destination table's name.
            /// </summary>
            public string DestinationName;

            /// <summary>
            /// The referenced column's name.
            /// </summary>
            public string ColumnName;

            /// <summary>
            /// Converts the value of this instance to string.
            /// </summary>
            public override readonly string ToString()
            {
                // Example output: "ForeignKeyInfo { SourceName = Orders, DestinationName =
                // Customers, ColumnName = CustomerId }".
                StringBuilder builder = new StringBuilder();
                builder.Append(nameof(ForeignKeyInfo))
                    .Append(' ')
                    .Append('{');
                if (PrintMembers(builder))
                    builder.Append(' ');
                builder.Append('}');
                return builder.ToString();
            }

            private readonly bool PrintMembers(StringBuilder builder)
            {
                builder.Append(nameof(SourceName));
                builder.Append(" = ");
                builder.Append(SourceName);
                builder.Append(", ");
                builder.Append(nameof(DestinationName));
                builder.Append(" = ");
                builder.Append(DestinationName);
                builder.Append(", ");
                builder.Append(nameof(ColumnName));
                builder.Append(" = ");
                builder.Append(ColumnName);
                return true;
            }

            /// <summary>
            /// Checks to determine if two instances of <see cref="ForeignKeyInfo"/> are not equal.
            /// </summary>
            public static bool operator !=(ForeignKeyInfo left, ForeignKeyInfo right) => !(left == right);

            /// <summary>
            /// Checks to determine equality between two instances of <see cref="ForeignKeyInfo"/>.
            /// </summary>
            public static bool operator ==(ForeignKeyInfo left, ForeignKeyInfo right) => left.Equals(right);

            /// <summary>
            /// Gets a hash code for this value.
            /// </summary>
            public override readonly int GetHashCode() => (EqualityComparer<string>.Default.GetHashCode(SourceName) * -1521134295 +
                EqualityComparer<string>.Default.GetHashCode(DestinationName)) * -1521134295 +
                EqualityComparer<string>.Default.GetHashCode(ColumnName);

            /// <summary>
            /// Determines equality between this instance and a specified object.
            /// </summary>
            public override readonly bool Equals(object obj) => obj is ForeignKeyInfo info && Equals(info);

            /// <summary>
            /// Determines equality between this instance and a specified <see cref="ForeignKeyInfo"/>.
            /// </summary>
            public readonly bool Equals(ForeignKeyInfo other) =>
                EqualityComparer<string>.Default.Equals(SourceName, other.SourceName) &&
                EqualityComparer<string>.Default.Equals(DestinationName, other.DestinationName) &&
                EqualityComparer<string>.Default.Equals(ColumnName, other.ColumnName);
        }
    }
}
