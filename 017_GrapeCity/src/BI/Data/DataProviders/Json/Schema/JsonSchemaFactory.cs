using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GrapeCity.BI.Data.DataProviders.Json.Schema
{
	/// <summary>
	/// Loads a JSON schema document ("type", "properties", "items") into schema elements.
	/// </summary>
	public static class JsonSchemaFactory
	{
		/// <summary>
		/// Reads the schema text; a missing type is taken from "properties" or "items", and a type
		/// list uses its first type that is not "null".
		/// </summary>
		public static JsonSchemaElement LoadJsonSchema(TextReader reader)
		{
			using (var jsonReader = new JsonTextReader(reader))
				return Load(JObject.Load(jsonReader), "$");
		}

		private static JsonSchemaElement Load(JObject schema, string path)
		{
			var element = new JsonSchemaElement { Path = path, Type = GetType(schema) };
			if (element.Type == JsonSchemaElementType.Object)
			{
				element.Properties = new Dictionary<string, JsonSchemaElement>();
				foreach (var property in (schema["properties"] as JObject)?.Properties() ?? Enumerable.Empty<JProperty>())
					element.Properties[property.Name] = Load((JObject)property.Value, path + "." + property.Name);
			}
			else if (element.Type == JsonSchemaElementType.Array)
			{
				element.Items = Load(schema["items"] as JObject ?? new JObject(), path + "[*]");
			}
			return element;
		}

		private static JsonSchemaElementType GetType(JObject schema)
		{
			var type = schema["type"];
			var name = type is JArray list
				? list.Values<string>().FirstOrDefault(t => t != "null")
				: (string)type;
			switch (name)
			{
				case "object": return JsonSchemaElementType.Object;
				case "array": return JsonSchemaElementType.Array;
				case "integer": return JsonSchemaElementType.Integer;
				case "number": return JsonSchemaElementType.Number;
				case "boolean": return JsonSchemaElementType.Boolean;
				case null when schema["properties"] != null: return JsonSchemaElementType.Object;
				case null when schema["items"] != null: return JsonSchemaElementType.Array;
				default: return JsonSchemaElementType.String;
			}
		}
	}
}
