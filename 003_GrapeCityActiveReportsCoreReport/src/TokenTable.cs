/*
 * Holds string constants for the tokens of hierarchical labels and, in three nested classes, the
 * property names grouped by token family.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	/// <summary>
	/// Token names of hierarchical plot labels and the property names each token is read with.
	/// </summary>
	internal static class TokenTable
	{
		public const string DETAIL = "detail";
		public const string DETAIL_START = "detailStart";
		public const string DETAIL_END = "detailEnd";
		public const string VALUE = "value";
		public const string PERCENT_DETAIL = "percentDetail";
		public const string PERCENT_LEVEL = "percentLevel";
		public const string PERCENT_PLOT = "percentPlot";

		/// <summary>
		/// Names used with the percentage tokens; DETAIL_NAME has the same text as the top-level
		/// DETAIL token.
		/// </summary>
		public static class Percent
		{
			public const string NAME = "name";
			public const string VALUE = "value";
			public const string DETAIL_NAME = "detail";
			public const string LEVEL_NAME = "level";
			public const string PLOT_NAME = "plot";
		}

		/// <summary>
		/// Property names for value tokens; VALUE has the same text as the top-level VALUE.
		/// </summary>
		public static class Value
		{
			public const string VALUE = "value";
			public const string TEXT = "text";
			public const string AGGREGATE = "aggregate";
		}

		public static class Detail
		{
			public const string NAME = "name";
			public const string VALUE = "value";
		}
	}
}
