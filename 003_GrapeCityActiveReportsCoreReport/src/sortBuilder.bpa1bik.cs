namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class FieldSortDefinitionBuilder
	{
		/// <summary>
		/// <para>Create a field sort definition with the given sort definition.</para>
		/// </summary>
		/// <param name="sortRule">
		/// The sort rule.
		/// </param>
		/// <param name="fieldStructure">
		/// The data fields.
		/// </param>
		/// <param name="field">
		/// The default field id used when the sort rule has no field id.
		/// </param>
		/// <param name="aggregate">
		/// The default aggregate used when the sort definition does not have a aggregate.
		/// </param>
		/// <returns>The built field sort definition.</returns>
		public IAggregatedDataField buildFieldSortDefinition(ISortOrder sortRule, ISchema fieldStructure, string field = null, GrapeCity.DataVisualization.Options.Aggregate? aggregate = default)
		{
			if (sortRule == null || (int)sortRule.order == ChartDataLoader.GetIntValue(3))
			{
				return null;
			}
			string theField = sortRule.@field != null ? sortRule.@field : field;
			GrapeCity.DataVisualization.Options.Aggregate? theAggregate = sortRule.aggregate.HasValue ? sortRule.aggregate : aggregate;
			if (null == theField && !theAggregate.HasValue)
			{
				return null;
			}

			IFieldDefinition f = DictionaryExtensions.GetOrDefault<string, IFieldDefinition>(fieldStructure._fields, theField);
			if (null == f)
			{
				return null;
			}
			GrapeCity.DataVisualization.Options.Aggregate sortAggregate = EnumHelpers._toNonNullEnum<GrapeCity.DataVisualization.Options.Aggregate>(theAggregate, (GrapeCity.DataVisualization.Options.Aggregate)ChartDataLoader.GetIntValue(0));
			return new FieldSortDefinition(f, (int)sortRule.order == ChartDataLoader.GetIntValue(0), sortAggregate);
		}

		public static readonly FieldSortDefinitionBuilder _fieldSortDefinitionBuilder = new FieldSortDefinitionBuilder();
	}
}
