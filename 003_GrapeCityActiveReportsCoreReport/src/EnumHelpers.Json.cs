using System.Text.Json;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	partial class EnumHelpers
	{
		/// <summary>
		/// The value as JSON text (a JSON element as it was read).
		/// </summary>
		public static string kzp(object value)
		{
			if (value is JsonElement element)
				return element.GetRawText();
			return JsonSerializer.Serialize(value);
		}
	}
}
