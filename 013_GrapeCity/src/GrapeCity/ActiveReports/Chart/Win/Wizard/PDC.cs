namespace GrapeCity.ActiveReports.Chart.Win.Wizard
{
	/// <summary>Column names of the series page's point table, and the base of new series' names.</summary>
	internal static class PDC
	{
		public const string X_VALUE = "X";
		public const string Y_VALUE = "Y";
		public const string Y_VALUE_POSTFIX = "_";
		public const string INDEX = "Index";
		public const string SERIES_NAME_POSTFIX = "Series";
	}
}
