namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class FieldSortDefinition : SortDefinitionBase, IAggregatedDataField, ISortDefinition, IValueEquatable<ISortDefinition>
	{
		private IFieldDefinition fieldDefinition;
		private GrapeCity.DataVisualization.Options.Aggregate aggregateType;
		/// <summary>
		/// <para>Create a field sort with the given ascending and aggregate.</para>
		/// </summary>
		/// <param name="field">
		/// The data field to sort.
		/// </param>
		/// <param name="isAscending">
		/// A boolean indicates the sort order is ascending or not. When set to true, sort is
		/// ascending and when set to false, sort is descending.
		/// </param>
		/// <param name="aggregate">
		/// The aggregate type to use when no field is given.
		/// </param>
		public FieldSortDefinition(IFieldDefinition field, bool isAscending, GrapeCity.DataVisualization.Options.Aggregate aggregate) : base(isAscending)
		{
			_dataField = field;
			_aggregate = aggregate;
		}

		/// <summary>
		/// <para>Get the data field.</para>
		/// </summary>
		/// <returns>The data field.</returns>
		public IFieldDefinition _dataField { get => fieldDefinition; private set => fieldDefinition = value; }

		/// <summary>
		/// <para>Get the aggregate used when no data field is given.</para>
		/// </summary>
		/// <returns>The aggregate used when no data field is given.</returns>
		public GrapeCity.DataVisualization.Options.Aggregate _aggregate { get => aggregateType; private set => aggregateType = value; }

		/// <summary>
		/// <para>Test whether the given sort definition is equal with the current one.</para>
		/// </summary>
		/// <param name="definition">
		/// The definition to test.
		/// </param>
		/// <returns>A boolean indicates the given sort definition is equal with the current one or
		/// not.</returns>
		public override bool equalsWith(ISortDefinition definition)
		{
			if (!base.equalsWith(definition))
			{
				return (ChartDataLoader.GetIntValue(0) != 0);
			}

			if (definition is IAggregatedDataField)
			{
				IAggregatedDataField fieldSortDefinition = definition as IAggregatedDataField;
				if (_aggregate != fieldSortDefinition._aggregate)
				{
					return (ChartDataLoader.GetIntValue(0) != 0);
				}
				return _dataField.equalsWith(fieldSortDefinition._dataField);
			}

			return (ChartDataLoader.GetIntValue(0) != 0);
		}
	}
}
