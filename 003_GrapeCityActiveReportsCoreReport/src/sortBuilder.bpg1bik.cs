namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class SimpleSortDefinitionBuilder
	{
		/// <summary>
		/// <para>Create a simple sort definition with the given sort rule definition.</para>
		/// </summary>
		/// <param name="sortRule">
		/// The sort rule.
		/// </param>
		/// <returns>The built simple sort definition.</returns>
		public SimpleSortDefinition buildSimpleSortDefinition(ISortOrder sortRule)
		{
			if ((int)sortRule.order == ChartDataLoader.GetIntValue(3))
			{
				return null;
			}

			return new SimpleSortDefinition((int)sortRule.order == ChartDataLoader.GetIntValue(0));
		}

		/// <summary>
		/// <para>Create a simple sort definition with the given order.</para>
		/// </summary>
		/// <param name="order">
		/// The order type: asc, desc or null which equivalents to default.
		/// </param>
		/// <returns>The simple sort definition.</returns>
		public SimpleSortDefinition buildSimpleSortDefinitionByOrderType(GrapeCity.DataVisualization.Options.OrderType order)
		{
			if ((int)order == ChartDataLoader.GetIntValue(3))
			{
				return null;
			}

			return new SimpleSortDefinition((int)order == ChartDataLoader.GetIntValue(0));
		}

		public static readonly SimpleSortDefinitionBuilder _simpleSortDefinitionBuilder = new SimpleSortDefinitionBuilder();
	}
}
