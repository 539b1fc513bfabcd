namespace GrapeCity.ActiveReports.Core.DataProviders.Implementation
{
    using GrapeCity.BI.Data.DataProviders.TextProvidersBase;
    using System;
    using System.Data;
    using System.Data.Common;
    using System.IO;

    /// <summary>
    /// Equals compares Name only, with ordinal case-sensitive string equality; Type is not
    /// compared.
    /// </summary>
    internal struct TypedName
    {
        private readonly string name;
        private readonly Type type;
        public TypedName(string Name, Type DataType)
        {
            // Only this constructor enforces non-null. A default(TypedName) has both fields null,
            // and ToString and GetHashCode then throw NullReferenceException.
            _ = Name ?? throw new ArgumentNullException(nameof(Name));
            _ = DataType ?? throw new ArgumentNullException(nameof(DataType));
            name = Name;
            type = DataType;
        }

        public string Name => name;

        public Type Type => type;

        public override string ToString() => Name + " [" + Type.ToString() + "]";

        public override bool Equals(object obj) => obj is TypedName other && NameEquals(other);

        public override int GetHashCode() => Name.GetHashCode();

        public bool NameEquals(TypedName other) => other.Name == Name;
    }

    internal sealed class TextCommand : TextDbCommand
    {
        /// <summary>
        /// Empty text and no connection; the command can still execute because it never uses the
        /// connection.
        /// </summary>
        public TextCommand() : this("") { }

        public TextCommand(string sql) : this(sql, null) { }

        public TextCommand(string sql, TextConnection connection)
        {
            CommandText = sql;
            Connection = connection;
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            // The command text itself is the data: each execution reads it afresh through a
            // StringReader. The behavior flags and the connection are ignored.
            return new TextDataReader(new StringReader(CommandText));
        }
    }
}
namespace GrapeCity.ActiveReports.Core.DataProviders.Implementation
{
    using GrapeCity.BI.Data.DataProviders.TextProvidersBase;
    using System.Data.Common;

    internal sealed class TextConnection : TextDbConnection
    {
        /// <summary>
        /// Every created command is bound to this connection and starts with empty text.
        /// </summary>
        protected override DbCommand CreateDbCommand() => new TextCommand(string.Empty, this);
    }
}
namespace GrapeCity.BI.Data.DataProviders.Testing
{
    using GrapeCity.ActiveReports.Core.DataProviders.Implementation;
    using System.Data.Common;

    /// <summary>
    /// Represents a mechanism for creating instances of the data source classes
    /// to be used with the DataSources infrastructure.
    /// </summary>
    public sealed class TestingDataProviderFactory : DbProviderFactory
    {
        /// <summary>
        /// Gets an instance of the <see cref="DbProviderFactory"/> type.
        /// The instance will be of type <see cref="TestingDataProviderFactory"/>.
        /// </summary>
        public static TestingDataProviderFactory Instance { get; } = new TestingDataProviderFactory();

        /// <summary>
        /// A private constructor makes Instance the only factory. The other Create methods keep the
        /// base DbProviderFactory behavior.
        /// </summary>
        private TestingDataProviderFactory() { }

        /// <summary>
        /// Returns a new instance of the provider's class that implements
        /// the <see cref="DbConnection"/> class.
        /// </summary>
        /// <returns>
        /// Returns a new instance of the <see cref="DbConnection"/> class.
        /// The type is determined by the specific provider.
        /// </returns>
        public override DbConnection CreateConnection() => new TextConnection();
    }
}
