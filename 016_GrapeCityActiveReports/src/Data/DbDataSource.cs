using System;
using System.Data;
using System.Data.Common;
using GrapeCity.ActiveReports.Internal;

namespace GrapeCity.ActiveReports.Data
{
    /// <summary>
    /// A data source of a section report that reads a database: the provider it names (SQL, OLEDB, ODBC,
    /// POSTGRESQL, ... as the provider list registers them) makes the connection for its connection string,
    /// and its query gives the records.
    /// </summary>
    public class DbDataSource : QueryDataSource, ICommandDataSource
    {
        public string ConnectionString { get; set; }

        /// <summary>The name of the data provider.</summary>
        public string ProviderName { get; set; }

        public string CommandText => SQL;

        public CredentialsMode CredentialsMode { get; set; }

        /// <summary>A new connection of the provider, not yet open.</summary>
        public virtual IDbConnection CreateConnection()
        {
            var connection = ProviderRegistry.Instance.GetFactory(ProviderName)?.CreateConnection();
            if (connection != null)
                connection.ConnectionString = ConnectionString;
            return connection;
        }

        /// <summary>The connection string with the user name and password put in (those it has are kept when none are given).</summary>
        public virtual string SetCredentials(string userId, string password)
        {
            var builder = new DbConnectionStringBuilder { ConnectionString = ConnectionString ?? string.Empty };
            if (!string.IsNullOrEmpty(userId))
                builder["User ID"] = userId;
            if (!string.IsNullOrEmpty(password))
                builder["Password"] = password;
            return builder.ConnectionString;
        }

        /// <summary>Whether the connection string lacks a user name or password.</summary>
        public virtual bool NeedsToSetCredentials()
        {
            var builder = new DbConnectionStringBuilder { ConnectionString = ConnectionString ?? string.Empty };
            return !(builder.ContainsKey("User ID") || builder.ContainsKey("UID") || builder.ContainsKey("Integrated Security"));
        }

        public IDbCommand CreateCommand(string sql, IDbConnection connection)
        {
            var command = connection.CreateCommand();
            command.CommandText = sql ?? SQL;
            return command;
        }
    }
}
