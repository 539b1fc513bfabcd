namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class SortDefinitionBase : ISortDefinition, IValueEquatable<ISortDefinition>
	{
		private bool isAscending;
		/// <summary>
		/// <para>Create a sort definition with the given ascending.</para>
		/// </summary>
		/// <param name="isAscending">
		/// A boolean indicates the sort order is ascending or not. When set to true, sort is
		/// ascending and when set to false, sort is descending.
		/// </param>
		public SortDefinitionBase(bool isAscending)
		{
			_isAscending = isAscending;
		}

		/// <summary>
		/// <para>Test whether the given sort definition is equal with the current one.</para>
		/// </summary>
		/// <param name="definition">
		/// The definition to test.
		/// </param>
		/// <returns>A boolean indicates the given sort definition is equal with the current one or
		/// not.</returns>
		public virtual bool equalsWith(ISortDefinition definition)
		{
			if (definition == null)
			{
				return (ChartDataLoader.GetIntValue(0) != 0);
			}

			if ((object)this == (object)definition)
			{
				return (ChartDataLoader.GetIntValue(1) != 0);
			}

			return _isAscending == definition._isAscending;
		}

		/// <summary>
		/// <para>Get a boolean indicates whether the sort order is ascending or not.</para>
		/// </summary>
		/// <returns>A boolean indicates whether the sort order is ascending or not.</returns>
		public bool _isAscending { get => isAscending; private set => isAscending = value; }
	}
}
