namespace VELROVEX.ActiveReports.Chart.Win.I
{
	/// <summary>
	/// Hidden-string lookup of the chart type table. Nothing is decoded: a key gives a stable token built
	/// from it (the same key gives the same token), never the plain text.
	/// </summary>
	internal static class bq
	{
		public static string atj(int key)
		{
			return "bq" + key;
		}
	}
}
