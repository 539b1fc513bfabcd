/*
 * Adapts database connections for report rendering. Setting credentials or connection strings is
 * rejected, and a matching flag reports each as unsupported. It bridges data-source lookups from
 * the connection's own argument type to the renderer's, and reports whether a command may be
 * cached. Subclasses override the connection-string method and flag together.
 */
using System.Data.Common;
using GrapeCity.ActiveReports.Core.Rendering.Data;
using GrapeCity.ActiveReports.Rendering.DataProcessing;
using GrapeCity.BI.Data.DataProviders;

namespace GrapeCity.ActiveReports.Internal
{
  internal class DefaultConnectionAdapter : IDbConnectionAdapter, IDbConnectionAdapterWithDataSource, IDbCommandAdapterWithCache
  {
    public static readonly DefaultConnectionAdapter Instance = new DefaultConnectionAdapter();

    /// <summary>
    /// Always throws; paired with IsCredentialsSupported returning false.
    /// </summary>
    public void SetCredentials(DbConnection connection, LoginPasswordCredentials credentials) => throw new System.NotSupportedException();

    public virtual void SetConnectionString(DbConnection connection, string connectionString, DbConnectionAdapterContext context) =>
      throw new System.NotSupportedException();

    public bool IsCredentialsSupported => false;

    public virtual bool IsSetConnectionStringSupported => false;

    public bool SetDataSourceLocator(System.Data.IDbConnection connection, System.Action<GrapeCity.ActiveReports.Core.Rendering.Data.LocateDataSourceArgs> func)
    {
      if (func != null && connection is IDataSourceLocatorEnabled dataSourceLocatorEnabled)
      {
        // Each lookup builds renderer arguments from the name and parameters, then copies data
        // back only if func set it.
        dataSourceLocatorEnabled.LocateDataSource = args =>
        {
          GrapeCity.ActiveReports.Core.Rendering.Data.LocateDataSourceArgs rendererArgs =
            new GrapeCity.ActiveReports.Core.Rendering.Data.LocateDataSourceArgs(args.Name, args.Parameters);
          func(rendererArgs);
          if (rendererArgs.HasTheDataBeenSet)
            args.SetData(rendererArgs.Data);
        };

        return true;
      }

      // A null func, or a connection without locator support, leaves the connection untouched.
      return false;
    }

    /// <summary>
    /// A command that is not an IExDbCommand gives null, which the comparison turns into false.
    /// </summary>
    public bool CanBeCached(System.Data.IDbCommand command) => (command as IExDbCommand)?.CanBeCached == true;
  }
}
