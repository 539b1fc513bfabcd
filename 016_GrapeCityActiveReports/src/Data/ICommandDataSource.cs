using System.Data;

namespace GrapeCity.ActiveReports.Data
{
    /// <summary>
    /// A data source that makes the command its query runs with.
    /// </summary>
    public interface ICommandDataSource
    {
        IDbCommand CreateCommand(string sql, IDbConnection connection);
    }
}
