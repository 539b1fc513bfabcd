namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal sealed partial class CharCodeConverter
	{
		/// <summary>
		/// Compares two texts in the current culture's order (a text's localeCompare).
		/// </summary>
		public static int _localeCompare(string text, string other)
		{
			return string.Compare(text, other, System.StringComparison.CurrentCulture);
		}
	}
}
