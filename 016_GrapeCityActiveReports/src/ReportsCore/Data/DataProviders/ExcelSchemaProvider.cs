using System.Data.Common;
using System.Linq;
using GrapeCity.ActiveReports.Extensibility.Data;
using GrapeCity.ActiveReports.Extensibility.Data.SchemaModel;

namespace GrapeCity.ActiveReports.ReportsCore.Data.DataProviders
{
  /// <summary>
  /// Excel schema provider.
  /// </summary>
  public class ExcelSchemaProvider : IDbSchemaProvider
  {
    /// <inheritdoc/>
    public DataSchema GetSchema(DbConnection connection)
      => new DataSchema(
        from r in connection.GetSchema().Rows.Cast<System.Data.DataRow>().GroupBy(row => row[1].ToString())
        select new Table(
          new DbName(r.Key), TableType.Table, from c in r.ToList()
                                              select new Column(c[0].ToString(), typeof(string), false)),
        Enumerable.Empty<ForeignKey>());
  }
}
