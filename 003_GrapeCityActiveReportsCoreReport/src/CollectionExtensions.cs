using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	/// <summary>
	/// Adds several items to a collection at once.
	/// </summary>
	internal static class CollectionExtensions
	{
		public static void AddRange<T>(this Collection<T> collection, IEnumerable<T> items)
		{
			foreach (var item in items)
				collection.Add(item);
		}
	}
}
