using System.Linq;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal partial class DataFilter
	{
		/// <summary>
		/// The filter kinds and names a filter definition holds (those of <see cref="FilterDefinition"/>).
		/// </summary>
		private static class Filter
		{
			public static class Type
			{
				public static readonly string BuiltIn = FilterDefinition._valueFilter.Type;
				public static readonly string Internal = nameof(Internal);
			}

			public static class Name
			{
				/// <summary>The value filter.</summary>
				public static readonly string Modify = FilterDefinition._valueFilter.Name;
				/// <summary>The category filter.</summary>
				public static readonly string UserModify = FilterDefinition._categoryFilter.Name;
			}
		}

		private sealed partial class FilterContext
		{
			/// <summary>
			/// Whether the item at the index passes the filter in every field.
			/// </summary>
			public bool IsMatch(int index)
			{
				var data = source._itemsDataSource._items[index];
				return owner.mFields.All(field => owner._filter(data, field));
			}
		}
	}
}
