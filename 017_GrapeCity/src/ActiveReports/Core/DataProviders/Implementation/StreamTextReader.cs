using System.IO;

namespace GrapeCity.ActiveReports.Core.DataProviders.Implementation
{
	/// <summary>
	/// Reads a whole stream as text; a byte order mark picks the encoding, UTF-8 otherwise.
	/// </summary>
	internal static class StreamTextReader
	{
		public static string ReadToEnd(Stream stream)
		{
			using (var reader = new StreamReader(stream, System.Text.Encoding.UTF8, true))
				return reader.ReadToEnd();
		}
	}
}
