using System.Data.Common;

namespace GrapeCity.ActiveReports.Extensibility.Data
{
    /// <summary>
    /// Reads the tables, columns and relations of a data source through its open connection.
    /// </summary>
    public interface IDbSchemaProvider
    {
        DataSchema GetSchema(DbConnection connection);
    }
}
