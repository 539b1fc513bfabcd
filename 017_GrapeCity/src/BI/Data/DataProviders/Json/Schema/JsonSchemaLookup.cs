using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace GrapeCity.BI.Data.DataProviders.Json.Schema
{
	/// <summary>
	/// Finds the schema elements that a JSONPath query selects.
	/// </summary>
	public static class JsonSchemaLookup
	{
		private static readonly Regex AnyItem = new Regex(@"\[(\d+|\*|\?\(.*?\))\]");
		private static readonly Regex QuotedName = new Regex(@"\['([^']*)'\]");

		/// <summary>
		/// The query is brought to the form of schema paths first: an index, a filter or a
		/// wildcard in brackets stands for any item ("[*]"), and a quoted name in brackets is a
		/// property; an empty query is the root.
		/// </summary>
		public static IEnumerable<JsonSchemaElement> PreparseJsonStream(JsonSchemaElement root, string path)
		{
			var normalized = string.IsNullOrEmpty(path) ? "$" : QuotedName.Replace(AnyItem.Replace(path, "[*]"), ".$1");
			return Descendants(root).Where(e => e.Path == normalized);
		}

		private static IEnumerable<JsonSchemaElement> Descendants(JsonSchemaElement element)
		{
			yield return element;
			var children = element.Items != null
				? new[] { element.Items }
				: element.Properties?.Values ?? Enumerable.Empty<JsonSchemaElement>();
			foreach (var child in children.SelectMany(Descendants))
				yield return child;
		}
	}
}
