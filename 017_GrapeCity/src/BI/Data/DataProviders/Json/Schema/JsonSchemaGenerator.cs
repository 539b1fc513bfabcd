using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GrapeCity.BI.Data.DataProviders.Json.Schema
{
	/// <summary>
	/// Writes the JSON schema of a JSON document. The items of an array share one schema, merged
	/// from all of them: objects join their properties, integers and numbers give numbers, a null
	/// takes the other type, and other mixes give strings.
	/// </summary>
	public static class JsonSchemaGenerator
	{
		/// <returns>A reader over the schema text.</returns>
		public static TextReader GenerateSchema(string json, Formatting formatting)
		{
			var schema = Generate(JToken.Parse(json));
			return new StringReader(schema.ToString((Newtonsoft.Json.Formatting)formatting));
		}

		private static JObject Generate(JToken token)
		{
			switch (token.Type)
			{
				case JTokenType.Object:
					return new JObject(new JProperty("type", "object"),
						new JProperty("properties", new JObject(((JObject)token).Properties().Select(p => new JProperty(p.Name, Generate(p.Value))))));
				case JTokenType.Array:
					return new JObject(new JProperty("type", "array"),
						new JProperty("items", token.Children().Select(Generate).Aggregate((JObject)null, Merge) ?? Type("string")));
				case JTokenType.Integer:
					return Type("integer");
				case JTokenType.Float:
					return Type("number");
				case JTokenType.Boolean:
					return Type("boolean");
				case JTokenType.Null:
					return Type("null");
				default:
					return Type("string");
			}
		}

		private static JObject Type(string name) => new JObject(new JProperty("type", name));

		private static JObject Merge(JObject first, JObject second)
		{
			if (first == null || (string)first["type"] == "null")
				return second;
			var type = (string)first["type"];
			var other = (string)second["type"];
			if (other == "null")
				return first;
			if (type != other)
				return Type(type == "number" && other == "integer" || type == "integer" && other == "number" ? "number" : "string");
			if (type == "array")
				return new JObject(new JProperty("type", "array"), new JProperty("items", Merge((JObject)first["items"], (JObject)second["items"])));
			if (type != "object")
				return first;
			var properties = (JObject)first["properties"].DeepClone();
			foreach (var property in ((JObject)second["properties"]).Properties())
				properties[property.Name] = Merge(properties[property.Name] as JObject, (JObject)property.Value);
			return new JObject(new JProperty("type", "object"), new JProperty("properties", properties));
		}
	}
}
