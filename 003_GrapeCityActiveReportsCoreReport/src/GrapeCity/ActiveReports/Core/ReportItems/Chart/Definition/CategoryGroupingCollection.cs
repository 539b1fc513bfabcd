/*
 * An ordered list of category groupings with a bulk append.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition
{
	[Serializable]
	public sealed class CategoryGroupingCollection : Collection<CategoryGrouping>
	{
		public void AddRange(IEnumerable<CategoryGrouping> collection)
		{
			// A null sequence returns without adding anything or throwing.
			if (collection == null)
			{
				return;
			}

			foreach (var grouping in collection)
			{
				Add(grouping);
			}
		}
	}
}
