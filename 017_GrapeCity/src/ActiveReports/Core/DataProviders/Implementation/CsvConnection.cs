/*
 * Provides a CSV connection that reports one schema table. It learns that table's columns by
 * running a command and reading the reader's names and field types.
 */
using System.Data.Common;

using GrapeCity.BI.Data.DataProviders.Csv;
using GrapeCity.BI.Data.DataProviders.TextProvidersBase;


namespace GrapeCity.ActiveReports.Core.DataProviders.Implementation
{
  internal sealed class CsvConnection : TextDbConnection
  {
    /// <inheritdoc/>
    protected override DbCommand CreateDbCommand()
    {
      return new CsvCommand(string.Empty, this);
    }

    internal CsvConnectionString ParsedConnectionString
    {
      // The connection string is parsed again on every access.
      get { return new CsvConnectionString(ConnectionString); }
    }

    /// <inheritdoc/>
    protected override string[] GetSchemaTables()
    {
      return new string[] { ResourceLoader.LookupResource(1718) };
    }

    /// <inheritdoc/>
    protected override TextDbConnection.ColumnInfo[] GetSchemaTableColumns(string tableName)
    {
      // tableName is not used. Columns come from executing a fresh command, and both the command
      // and the reader are disposed afterwards.
      using (DbCommand command = CreateDbCommand())
      {
        using (DbDataReader reader = command.ExecuteReader())
        {
          var columns = new TextDbConnection.ColumnInfo[reader.FieldCount];
          for (int i = 0; i < reader.FieldCount; i++)
          {
            columns[i] = new TextDbConnection.ColumnInfo(reader.GetName(i), reader.GetFieldType(i));
          }
          return columns;
        }
      }
    }
  }
}
