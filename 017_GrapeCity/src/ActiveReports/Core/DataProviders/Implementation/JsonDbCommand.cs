using System;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using GrapeCity.BI.Data.DataProviders.Json.Schema;
using GrapeCity.BI.Data.DataProviders.TextProvidersBase;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GrapeCity.ActiveReports.Core.DataProviders.Implementation
{
	/// <summary>
	/// JSON command: its text is a JSONPath query ("$.orders[*]") that selects the rows from the
	/// connection's data; the connection's schema gives the columns of those rows.
	/// </summary>
	internal sealed class JsonDbCommand : TextDbCommand
	{
		protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
		{
			var connection = (JsonDbConnection)Connection;
			var text = connection.ReadDataText(Parameters, CommandTimeout);
			var query = CommandText.Length == 0 ? "$" : CommandText;
			var schema = JsonSchemaLookup.PreparseJsonStream(connection.GetRootSchema(Parameters, CommandTimeout), query).FirstOrDefault();
			if (schema == null)
				throw new ArgumentException("Data source has no element with path '" + query + "'.");

			// Dates stay the strings they are in the text, as the schema types them.
			var rows = JToken.ReadFrom(new JsonTextReader(new StringReader(text)) { DateParseHandling = DateParseHandling.None }).SelectTokens(query);
			// A query that selects arrays reads their items.
			if (schema.Type == JsonSchemaElementType.Array)
			{
				rows = rows.SelectMany(array => array.Children());
				schema = schema.Items;
			}
			return new JsonDataReader(rows, schema);
		}
	}
}
