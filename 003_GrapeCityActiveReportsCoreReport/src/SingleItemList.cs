/*
 * Enumerates exactly one item; each enumeration yields the stored item once, even when it is null
 * or the type's default.
 */
using System.Collections;
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	/// <summary>
	/// A sequence of exactly one item.
	/// </summary>
	internal class SingleItemList<T> : IEnumerable<T>
	{
		private readonly T item;

		public SingleItemList(T item)
		{
			this.item = item;
		}

		public IEnumerator<T> GetEnumerator()
		{
			yield return item;
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
