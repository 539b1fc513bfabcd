/*
 * Reads JSON report data and schema on behalf of a text-based ADO.NET connection. The data comes
 * from a LocateDataSource handler, an HTTP address or inline text. Setting the connection string
 * parses it into request settings. The first data read and the first schema lookup are cached, and
 * later calls reuse both. Tables are the array paths found in the schema, columns are the
 * flattened leaf properties of one such path, and foreign keys link each dotted array path to its
 * parent path.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using GrapeCity.BI.Data.DataProviders;
using GrapeCity.BI.Data.DataProviders.Json;
using GrapeCity.BI.Data.DataProviders.Json.Schema;
using GrapeCity.BI.Data.DataProviders.TextProvidersBase;

namespace GrapeCity.ActiveReports.Core.DataProviders.Implementation
{
	/// <summary>
	/// Json connection implementation.
	/// </summary>
	internal sealed class JsonDbConnection : TextDbConnection
	{
		#region fields

		/// <summary>
		/// Holds the raw string as set, while connectionInfo holds the parsed settings that every
		/// request is built from.
		/// </summary>
		private string connectionString = string.Empty;
		private JsonConnectionString connectionInfo = new JsonConnectionString();

		/// <summary>
		/// The fetched data text and the root schema are each filled on first use and then returned
		/// to every later caller.
		/// </summary>
		private bool isDataLoaded;
		private string dataSource;
		private JsonSchemaElement cachedSchema;

		#endregion

		public JsonDbConnection()
		{
		}

		#region connection string

		/// <summary>
		/// Gets or sets the connection string to use.
		/// </summary>
		public override string ConnectionString
		{
			get { return connectionString; }
			set
			{
				// Null is stored as empty, and FromString returns an instance with no settings for
				// an empty string.
				connectionString = value ?? string.Empty;
				connectionInfo = JsonConnectionString.FromString(connectionString);
			}
		}

		#endregion

		/// <summary>
		/// Create an Json command.
		/// </summary>
		protected override DbCommand CreateDbCommand()
		{
			return new JsonDbCommand { Connection = this };
		}

		/// <summary>
		/// Builds the data request from the parsed inline data, URI, method, headers and body.
		/// </summary>
		internal RequestInfo BuildDataSource()
		{
			return new RequestInfo(
				connectionInfo.Data,
				connectionInfo.Uri,
				connectionInfo.Method,
				connectionInfo.Headers,
				connectionInfo.Body);
		}

		/// <summary>
		/// Returns null unless inline schema data or a schema URI was given, and a null result
		/// makes GetJsonSchemaInternal generate a schema from the data instead.
		/// </summary>
		private RequestInfo CreateSchemaConnection()
		{
			RequestInfo info = null;

			if (!string.IsNullOrEmpty(connectionInfo.SchemaData) || !string.IsNullOrEmpty(connectionInfo.SchemaUri))
			{
				info = new RequestInfo(
					connectionInfo.SchemaData,
					connectionInfo.SchemaUri,
					connectionInfo.SchemaMethod,
					connectionInfo.SchemaHeaders,
					connectionInfo.SchemaBody);
			}

			return info;
		}

		/// <summary>
		/// Only the first call fetches, so parameters and timeouts passed on later calls have no
		/// effect on the text returned.
		/// </summary>
		internal string ReadDataText(DbParameterCollection parameters, int commandTimeout)
		{
			if (!isDataLoaded)
			{
				dataSource = FetchSchema(parameters, commandTimeout);
				isDataLoaded = true;
			}
			return dataSource;
		}

		/// <summary>
		/// The LocateDataSource handler is consulted first and can supply the data as a string, a
		/// Stream or a UTF-8 byte array. With no handler data, there must be an address or inline
		/// text, and an empty result is an error.
		/// </summary>
		private string FetchSchema(DbParameterCollection parameters, int commandTimeout)
		{
			var dataInfo = BuildDataSource();

			// The address is null when no URI was configured, so the handler then receives a null
			// location.
			var args = new LocateDataSourceArgs(dataInfo.Address?.OriginalString, parameters);

			LocateDataSource?.Invoke(args);

			if (args.hasData && args.Data != null)
			{
				switch (args.Data)
				{
					case string ds:
						return ds;
					case Stream stm:
						return StreamTextReader.ReadToEnd(stm);
					case byte[] bytes:
						return Encoding.UTF8.GetString(bytes);
					default:
						throw new NotSupportedException("Data source of type " + (args.Data?.GetType().Name ?? "<null>") + " is not supported.");
				}
			}
			else if (dataInfo == null || (dataInfo.Address == null && string.IsNullOrEmpty(dataInfo.Key)))
			{
				throw JsonDataProviderException.NoResultReturnedError;
			}
			// GetTextReader reads over HTTP when an address exists and otherwise reads the
			// request's key text directly.
			var text = GetTextReader(dataInfo, commandTimeout).ReadToEnd();

			if (string.IsNullOrEmpty(text))
			{
				throw JsonDataProviderException.NoDataReturnedError;
			}

			return text;
		}

		/// <summary>
		/// Retrieve the tables.
		/// </summary>
		protected override string[] GetSchemaTables()
		{
			// Schema calls pass no parameters and use ConnectionTimeout, so the first such call
			// fixes the cached schema.
			return EnumeratePropertyPaths(GetRootSchema(null, ConnectionTimeout)).ToArray();
		}

		/// <summary>
		/// Retrieve the columns in a specific table.
		/// </summary>
		/// <param name="tableName">Name of table.</param>
		/// <returns>Array of column information.</returns>
		protected override ColumnInfo[] GetSchemaTableColumns(string tableName)
		{
			if (tableName == null)
			{
				throw new ArgumentNullException(nameof(tableName));
			}

			// SingleOrDefault throws if the lookup yields more than one element for the path.
			var jsonSchema = JsonSchemaLookup.PreparseJsonStream(GetRootSchema(null, ConnectionTimeout), tableName);

			var element = jsonSchema?.SingleOrDefault();
			if (element == null)
			{
				throw new ArgumentException("Data source has no element with path '" + tableName + "'.");
			}

			// For an array, columns come from its item schema, which is the shape of one row.
			if (element.Type != JsonSchemaElementType.Array)
			{
				return GetColumnsFrom(element, string.Empty).ToArray();
			}

			return GetColumnsFrom(element.Items, string.Empty).ToArray();
		}

		/// <summary>
		/// Recurses through objects and joins names with dots, so {"a":{"b":1}} yields one column
		/// "a.b" of type int. A non-object at the top level yields a single column with an empty
		/// name.
		/// </summary>
		private static IEnumerable<ColumnInfo> GetColumnsFrom(JsonSchemaElement schema, string prefix)
		{
			if (schema.Type == JsonSchemaElementType.Object)
			{
				if (prefix != string.Empty)
				{
					prefix = prefix + ".";
				}
				foreach (var child in schema.Properties)
				{
					foreach (var item in GetColumnsFrom(child.Value, prefix + child.Key))
					{
						yield return item;
					}
				}
			}
			else
			{
				yield return new ColumnInfo(prefix, GetClrType(schema.Type));
			}
		}

		/// <summary>
		/// Return all foreign keys in the data.
		/// </summary>
		/// <returns>Foreign keys.</returns>
		protected override ForeignKeyInfo[] GetSchemaForeignKeys()
		{
			// Every array path containing a dot becomes a child table of the path before its last
			// dot. Column is the segment after that dot, so for "$.a.items" the source is
			// "$.a" and the column is "items".
			return (from path in EnumeratePropertyPaths(GetRootSchema(null, ConnectionTimeout)).ToArray()
					select new { path, index = path.LastIndexOf(".", StringComparison.InvariantCulture) } into p
					where p.index >= 0
					select new { s = p, destination = p.path.Substring(0, p.index) } into p1
					select new { p = p1, column = p1.s.path.Substring(p1.s.index + 1) } into p2
					select new ForeignKeyInfo { ColumnName = p2.column, DestinationName = p2.p.s.path, SourceName = p2.p.destination }).ToArray();
		}

		/// <summary>
		/// Nested arrays become columns of type IDataReader. Any type not listed here, such as a
		/// leaf element of type object or null, throws.
		/// </summary>
		private static Type GetClrType(JsonSchemaElementType type)
		{
			switch (type)
			{
				case JsonSchemaElementType.String:
					return typeof(string);
				case JsonSchemaElementType.Integer:
					return typeof(int);
				case JsonSchemaElementType.Number:
					return typeof(double);
				case JsonSchemaElementType.Boolean:
					return typeof(bool);
				case JsonSchemaElementType.Array:
					return typeof(IDataReader);
				default:
					throw new InvalidOperationException($"Json data provider cannot map type '{type}'.");
			}
		}

		/// <summary>
		/// Yields paths depth-first: an array's own path comes before any arrays in its items, and
		/// arrays under object properties are reached through Properties.
		/// </summary>
		private static IEnumerable<string> EnumeratePropertyPaths(JsonSchemaElement schema)
		{
			if (schema.Type == JsonSchemaElementType.Array)
			{
				yield return schema.Path;
				if (schema.Items != null)
				{
					foreach (var p in EnumeratePropertyPaths(schema.Items))
					{
						yield return p;
					}
				}
			}
			if (schema.Properties != null)
			{
				foreach (var p in schema.Properties.Values.SelectMany(EnumeratePropertyPaths))
				{
					yield return p;
				}
			}
		}

		/// <summary>
		/// Get json schema associated with data source.
		/// </summary>
		/// <param name="parameters">Parameter collection.</param>
		/// <param name="commandTimeout">Command timeout value.</param>
		/// <returns>JSON schema element.</returns>
		public JsonSchemaElement GetRootSchema(DbParameterCollection parameters, int commandTimeout)
		{
			// Whichever caller arrives first decides the parameters and timeout used to build the
			// cached schema.
			if (cachedSchema != null)
			{
				return cachedSchema;
			}

			cachedSchema = GetJsonSchemaInternal(parameters, commandTimeout);

			return cachedSchema;
		}

		private JsonSchemaElement GetJsonSchemaInternal(DbParameterCollection parameters, int commandTimeout)
		{
			var schemaInfo = CreateSchemaConnection();
			if (schemaInfo != null)
			{
				return JsonSchemaFactory.LoadJsonSchema(GetTextReader(schemaInfo, commandTimeout));
			}
			// Without an explicit schema, the schema is inferred from the data, and that data read
			// is also cached by ReadDataText.
			return JsonSchemaFactory.LoadJsonSchema(JsonSchemaGenerator.GenerateSchema(ReadDataText(parameters, commandTimeout), Formatting.Indented));
		}

		/// <summary>
		/// The parameter hides the connectionInfo field. A timeout of 0 is used when none is
		/// passed.
		/// </summary>
		private TextReader GetTextReader(RequestInfo connectionInfo, int commandTimeout = 0)
		{
			// if stream is accessed via HTTP then we need to set timeout
			if (connectionInfo.Address != null)
			{
				Stream gidStream;
				try
				{
					gidStream = HttpSource.OpenStream(connectionInfo, commandTimeout);
				}
				catch (Exception e)
				{
					// Any failure while opening the HTTP stream is rethrown as a provider
					// exception.
					throw JsonDataProviderException.ConvertFetchHttpDataException(e);
				}
				if (gidStream == null)
				{
					throw JsonDataProviderException.NoDataReturnedError;
				}
				return new StreamReader(gidStream);
			}
			else
			{
				// With no address, the key text is read as the JSON document itself.
				return new StringReader(connectionInfo.Key);
			}
		}
	}
}
