using System.Data.Common;

using GrapeCity.ActiveReports.Core.DataProviders.Implementation;

 
namespace GrapeCity.BI.Data.DataProviders.DataSet
{
  /// <summary>
  /// Provider factory for the <see cref="DataSetConnection"/>. 
  /// </summary>
  public sealed class DataSetDataProviderFactory : DbProviderFactory
  {
    /// <summary>
    /// Constructor.
    /// </summary>
    private DataSetDataProviderFactory()
    { }
    /// <inheritdoc/>
    public override DbConnection CreateConnection()
    {
      // Each call returns a fresh, unopened connection.
      return new DataSetConnection();
    }

    /// <summary>
    /// Instance of provider factory.
    /// </summary>
    public static DataSetDataProviderFactory Instance { get; } = new DataSetDataProviderFactory();
  }
}
