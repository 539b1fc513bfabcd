using System.Collections.Generic;

namespace GrapeCity.BI.Data.DataProviders.Json.Schema
{
	/// <summary>
	/// One element of a JSON schema, with the JSONPath of the values it describes: "$" for the
	/// root, "$.a" for property a, "$.a[*]" for the items of array a.
	/// </summary>
	public sealed class JsonSchemaElement
	{
		/// <summary>Gets the type of the element.</summary>
		public JsonSchemaElementType Type { get; internal set; }

		/// <summary>Gets the JSONPath of the values the element describes.</summary>
		public string Path { get; internal set; }

		/// <summary>Gets the schema of the items of an array; null for other types.</summary>
		public JsonSchemaElement Items { get; internal set; }

		/// <summary>Gets the properties of an object by name; null for other types.</summary>
		public IDictionary<string, JsonSchemaElement> Properties { get; internal set; }
	}
}
