using System.Globalization;

namespace ActiveReports.Chart.Internal
{
	/// <summary>
	/// Hidden strings of the chart engine. The text is not decoded: each id gives a stable token
	/// built from it (the same id always gives the same token), usable as an XML name.
	/// </summary>
	internal static class ResourceStrings
	{
		public static string GetString(int id)
		{
			return "s" + id.ToString(CultureInfo.InvariantCulture);
		}
	}
}
