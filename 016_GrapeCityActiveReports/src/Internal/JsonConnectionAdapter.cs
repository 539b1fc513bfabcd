/*
 * Rewrites JSON connection strings so that relative data and schema locations point into the
 * report's base folder. When no local base path is available, the string is stored unchanged.
 * Otherwise it is parsed, and Uri and SchemaUri are each replaced by PathValidator's absolute path
 * only on an Ok result. The rebuilt string is then assigned to the connection.
 */
using GrapeCity.ActiveReports.Core.Rendering.Data;
using GrapeCity.ActiveReports.Rendering.DataProcessing;

namespace GrapeCity.ActiveReports.Internal
{
	internal sealed class JsonConnectionAdapter : DefaultConnectionAdapter
	{
		public new static readonly JsonConnectionAdapter Instance = new JsonConnectionAdapter();

		public override bool IsSetConnectionStringSupported => true;

		private JsonConnectionAdapter()
		{
		}

		public override void SetConnectionString(System.Data.Common.DbConnection connection, string connectionString, DbConnectionAdapterContext context)
		{
			string text = context.ResourceLocator?.BaseUri?.GetLocalPath();
			if (!string.IsNullOrEmpty(text))
			{
				GrapeCity.BI.Data.DataProviders.Json.JsonConnectionString jsonConnectionString = GrapeCity.BI.Data.DataProviders.Json.JsonConnectionString.FromString(connectionString);
				if (PathValidator.ValidatePath(text, jsonConnectionString.Uri, out var absolutePath) == PathValidator.ValidationResult.Ok)
				{
					jsonConnectionString.Uri = absolutePath;
				}
				if (PathValidator.ValidatePath(text, jsonConnectionString.SchemaUri, out var absolutePath2) == PathValidator.ValidationResult.Ok)
				{
					jsonConnectionString.SchemaUri = absolutePath2;
				}
				connectionString = ((object)jsonConnectionString).ToString();
			}
			connection.ConnectionString = connectionString;
		}
	}
}
