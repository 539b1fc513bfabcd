using System;
using System.IO;
using System.Linq;
using System.Text;
using GrapeCity.ActiveReports.Core.DataProviders.Implementation;

namespace GrapeCity.BI.Data.DataProviders.Json
{
	/// <summary>
	/// JSON connection string builder.
	/// </summary>
	public class JsonConnectionString
	{
		#region connection string keywords

		/// <summary>
		/// 'Json Document URI' keyword used in a connection string.
		/// </summary>
		private const string FileKey = "jsondoc";

		private const string DataKey = "jsondata";

		private const string SchemaFileKey = "schemadoc";
		private const string SchemaDataKey = "schemadata";

		private const string MethodKey = "method";
		private const string BodyKey = "body";
		private const string HeadersKey = "headers";
		private const string SchemaMethodKey = "schemamethod";
		private const string SchemaBodyKey = "schemabody";
		private const string SchemaHeadersKey = "schemaheaders";

		/// <summary>
		/// Gets or sets document URI.
		/// </summary>
		public string Uri;

		/// <summary>
		/// Gets or sets JSON document data stream.
		/// </summary>
		public string Data;

		/// <summary>
		/// Gets or sets HTTP method used to get JSON data.
		/// </summary>
		public string Method;

		/// <summary>
		/// Gets or sets http request body.
		/// </summary>
		public string Body;

		/// <summary>
		/// Gets or sets http request headers
		/// </summary>
		public string Headers;

		/// <summary>
		/// Gets or sets JSON schema document URI.
		/// </summary>
		public string SchemaUri;

		/// <summary>
		/// Gets or sets JSON schema document data stream.
		/// </summary>
		public string SchemaData;

		/// <summary>
		/// Gets or sets HTTP method used to get JSON schema.
		/// </summary>
		public string SchemaMethod;

		/// <summary>
		/// Gets or sets http request body used to get JSON schema.
		/// </summary>
		public string SchemaBody;

		/// <summary>
		/// Gets or sets http request headers used to get JSON schema.
		/// </summary>
		public string SchemaHeaders;

		#endregion

		#region methods

		/// <summary>
		/// Parses connection string and returns new <see cref="JsonConnectionString"/>.
		/// </summary>
		/// <param name="str">Connection string.</param>
		public static JsonConnectionString FromString(string str)
		{
			var result = new JsonConnectionString();

			// Null or empty input gives an instance with every field null.
			if (string.IsNullOrEmpty(str)) return result;

			char[] unquote = { '\"' };
			char[] trim = { ' ', '\n', '\r', '\t' };

			using (StringReader reader = new StringReader(str))
			{
				// Each pass reads one key=value pair; a key not listed below throws, so misspelled
				// keys are not silently ignored.
				while (reader.Peek() >= 0)
				{
					// search for an unescaped assignment operator;
					string key = ReaderExtensions.ReadUntil(reader, '=', false).TrimEnd(trim);

					// skip past assignment operator
					reader.Read();

					// match current key case insensitively
					switch (key.ToLower())
					{
						case FileKey:
							result.Uri = ReaderExtensions.ReadUntil(reader, ';', false).TrimEnd(trim).Trim(unquote);
							break;

						case SchemaFileKey:
							result.SchemaUri = ReaderExtensions.ReadUntil(reader, ';', false).TrimEnd(trim).Trim(unquote);
							break;

						case SchemaDataKey:
							// Data-like values go through ExtractData, so a JSON value can contain
							// ';' without ending the pair.
							result.SchemaData = ExtractData(reader).Trim(unquote);
							break;

						case DataKey:
							result.Data = ExtractData(reader).Trim(unquote);
							break;

						case MethodKey:
							result.Method = ReaderExtensions.ReadUntil(reader, ';', false).TrimEnd(trim).Trim(unquote);
							break;

						case BodyKey:
							result.Body = ReaderExtensions.ReadUntil(reader, ';', false).TrimEnd(trim).Trim(unquote);
							break;

						case HeadersKey:
							// Headers are parsed like data, so a JSON object of headers may
							// contain ';'; SchemaHeaders is read only up to the next ';'.
							result.Headers = ExtractData(reader).Trim(unquote);
							break;

						case SchemaMethodKey:
							result.SchemaMethod = ReaderExtensions.ReadUntil(reader, ';', false).TrimEnd(trim).Trim(unquote);
							break;

						case SchemaBodyKey:
							result.SchemaBody = ReaderExtensions.ReadUntil(reader, ';', false).TrimEnd(trim).Trim(unquote);
							break;

						case SchemaHeadersKey:
							result.SchemaHeaders = ReaderExtensions.ReadUntil(reader, ';', false).TrimEnd(trim).Trim(unquote);
							break;

						default:
							//Not handled connection string keywords
							throw JsonDataProviderException.UnknownConnectionStringKeywordError(key);
					}

					// skip over separator character
					ReaderExtensions.ReadUntil(reader, ';', true);
				}
			}

			return result;
		}

		/// <summary>
		/// Reads a value that may be a bracketed JSON object or array, keeping ';' inside it. An
		/// optional leading double quote is kept for the caller to trim.
		/// </summary>
		private static string ExtractData(StringReader reader)
		{
			var sb = new StringBuilder();

			ReaderExtensions.SkipWhitespace(reader);
			if (reader.Peek() == 0x22) //'\"'
			{
				sb.Append((char)reader.Read());
			}

			char c = (char)reader.Peek();
			switch (c)
			{
				case '[':
				case '{':
					reader.Read();
					sb.Append(c);
					// Only the opening bracket type is counted, so "[{]" style nesting of the
					// other kind does not affect depth.
					int depth = 1;
					char openingBracket = c == '{' ? '}' : ']';
					char quote = char.MinValue;
					// Stops when the matching closing bracket is reached or the input ends;
					// anything after the bracket is left for the caller to skip.
					while (reader.Peek() >= 0 && depth > 0)
					{
						char ch = (char)reader.Read();
						// A backslash and the character after it are copied as they are, so an
						// escaped quote or bracket changes neither the quote state nor the depth.
						if (ch == '\\')
						{
							//escaped chars are never taken into account
							sb.Append(ch);
							int c1 = reader.Read();
							if (c1 < 0) break;
							sb.Append((char)c1);
							continue;
						}
						// Brackets inside single- or double-quoted strings are ignored; a string
						// ends only at the same quote it opened with.
						if (quote == char.MinValue)
						{
							if (ch == openingBracket)
								depth--;
							else if (ch == c)
								depth++;
							if (ch == '\'' || ch == '\"')
								quote = ch;
						}
						else if (ch == quote)
						{
							quote = char.MinValue;
						}
						sb.Append(ch);
					}
					return sb.ToString();

				// An empty value returns at once and leaves the ';' for the caller to consume.
				case ';':
					return sb.ToString();
			}

			// A plain value runs to the next ';', and the separator is consumed here.
			sb.Append(ReaderExtensions.ReadUntil(reader, ';', false));
			reader.Read();
			return sb.ToString();
		}

		/// <summary>
		/// Serializes current <see cref="JsonConnectionString"/> to string format.
		/// </summary>
		public override string ToString()
		{
			// Pairs are joined by ';', as FromString reads them, and values are written unquoted.
			return string.Join(";", new[] {
				string.IsNullOrEmpty(Method) ? null : "Method=" + Method,
				string.IsNullOrEmpty(Headers) ? null : "Headers=" + Headers,
				string.IsNullOrEmpty(Body) ? null : "Body=" + Body,
				Uri == null ? null : "JSONDoc=" + Uri,
				Data == null ? null : "JSONData=" + Data,
				string.IsNullOrEmpty(SchemaMethod) ? null : "SchemaMethod=" + SchemaMethod,
				string.IsNullOrEmpty(SchemaHeaders) ? null : "SchemaHeaders=" + SchemaHeaders,
				string.IsNullOrEmpty(SchemaBody) ? null : "SchemaBody=" + SchemaBody,
				string.IsNullOrEmpty(SchemaUri) ? null : "SchemaDoc=" + SchemaUri,
				string.IsNullOrEmpty(SchemaData) ? null : "SchemaData=" + SchemaData
			}.Where(str => str != null).ToArray());
		}

		#endregion
	}
}
