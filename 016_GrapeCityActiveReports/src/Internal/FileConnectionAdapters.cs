/*
 * Rewrites XML provider connection strings before assigning them. The data and XSLT paths are
 * resolved against the report's base directory when that directory is a local path. A private
 * constructor and the shadowing Instance keep one shared adapter.
 */
using System;
using System.Data.Common;
using GrapeCity.ActiveReports.Core.Rendering.Data;
using GrapeCity.BI.Data.DataProviders.Xml;

namespace GrapeCity.ActiveReports.Internal
{
  internal static class UriExtensions
  {
    /// <summary>
    /// LocalPath is only valid for absolute URIs, so relative ones yield null.
    /// </summary>
    public static string GetLocalPath(this Uri uri) => uri.IsAbsoluteUri ? uri.LocalPath : null;
  }

  internal sealed class XmlConnectionAdapter : DefaultConnectionAdapter
  {
    public static readonly new XmlConnectionAdapter Instance = new XmlConnectionAdapter();

    private XmlConnectionAdapter()
    {
    }

    public override bool IsSetConnectionStringSupported => true;

    public override void SetConnectionString(DbConnection connection, string connectionString, DbConnectionAdapterContext context)
    {
      var baseUri = context.ResourceLocator?.BaseUri;
      var baseDirectory = baseUri?.GetLocalPath();
      // With no locator, no base URI, or a relative one, the string is assigned unchanged.
      if (!string.IsNullOrEmpty(baseDirectory))
      {
        var connectionStringBuilder = XmlConnectionString.FromString(connectionString);
        // Each path is replaced only on an Ok result; otherwise the original value stays.
        if (PathValidator.ValidatePath(baseDirectory, connectionStringBuilder.Uri, out var existingUrl) ==
            PathValidator.ValidationResult.Ok)
          connectionStringBuilder.Uri = existingUrl;
        if (PathValidator.ValidatePath(baseDirectory, connectionStringBuilder.XsltUri, out var existingTransformUrl) ==
            PathValidator.ValidationResult.Ok)
          connectionStringBuilder.XsltUri = existingTransformUrl;

        connectionString = connectionStringBuilder.ToString();
      }

      connection.ConnectionString = connectionString;
    }
  }
}
