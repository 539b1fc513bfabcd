namespace VELROVEX.ActiveReports.Chart.Win.Support
{
	/// <summary>
	/// Hidden-string lookup of the chart designer. Nothing is decoded: a key gives a stable token built
	/// from it (the same key gives the same token), never the plain text.
	/// </summary>
	internal static class LocalizationKeys
	{
		public static string atj(int key)
		{
			return "atj" + key;
		}
	}
}
