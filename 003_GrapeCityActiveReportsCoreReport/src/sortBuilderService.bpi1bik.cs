namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class SortDefinitionBuilder : ISortDefinitionBuilder
	{
		/// <summary>
		/// <para>Create a sort definition with the given sort rule.</para>
		/// </summary>
		/// <param name="sortRule">
		/// The sort rule.
		/// </param>
		/// <param name="fieldStructure">
		/// The data field declarations.
		/// </param>
		/// <param name="defaultField">
		/// The default field id used when the sort rule has no field id.
		/// </param>
		/// <param name="defaultAggregate">
		/// The default aggregate used when the sort rule does not have a aggregate.
		/// </param>
		/// <returns>The built sort definition or null if the sort rule is invalid.</returns>
		public ISortDefinition _buildSortDefinition(ISortOrder sortRule, ISchema fieldStructure, string defaultField, GrapeCity.DataVisualization.Options.Aggregate? defaultAggregate = default)
		{
			return (sortRule == null) ? null : ((sortRule.@field == null && !sortRule.aggregate.HasValue) ? (ISortDefinition)SimpleSortDefinitionBuilder._simpleSortDefinitionBuilder.buildSimpleSortDefinition(sortRule) : FieldSortDefinitionBuilder._fieldSortDefinitionBuilder.buildFieldSortDefinition(sortRule, fieldStructure, defaultField, defaultAggregate));
		}

		public static readonly SortDefinitionBuilder _sortDefinitionBuilder = new SortDefinitionBuilder();
	}
}
