using System;
using System.Collections.Generic;
using System.Linq;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	/// <summary>
	/// Converts the items of a legacy collection one by one.
	/// </summary>
	internal static class CollectionConverter
	{
		/// <summary>The converted items, in order, without those that convert to null; none for a null collection.</summary>
		public static IEnumerable<TOut> Convert<TIn, TOut>(IEnumerable<TIn> source, Func<TIn, TOut> convert) where TOut : class
			=> source == null ? Enumerable.Empty<TOut>() : source.Select(convert).Where(item => item != null).ToList();
	}
}
