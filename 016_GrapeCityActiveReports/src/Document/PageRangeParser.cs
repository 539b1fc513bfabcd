using GrapeCity.ActiveReports.Document.Section;
using GrapeCity.ActiveReports.Internal;
using System.Collections.Generic;
using System.Linq;

namespace GrapeCity.ActiveReports.Document
{
	public static class PageRangeParser
	{
		/// <summary>
		/// Apply pages range filter.
		/// </summary>
		/// <param name="pages">Collection of pages.</param>
		/// <param name="range">Filter string.</param>
		/// <param name="pagesMap">
		/// If not null, receives a map from page number to page index.
		/// </param>
		public static IEnumerable<Page> FilterByRange(this Core.Document.IPagesCollection<Page> pages, string range, IDictionary<int, int> pagesMap = null)
		{
			// Any range that fails to parse returns every page and maps each 1-based number to its
			// 0-based index.
			if (!PageRangeDocument.ParseCommaDelimitedPageList(range, out var pageNumbers))
			{
				if (pagesMap != null)
				{
					var total = pages.Count;
					for (var k = 0; k < total; k++)
					{
						pagesMap[k + 1] = k;
					}
				}
				return pages.Cast<Page>();
			}

			var res = new List<Page>();
			var count = pages.Count;
			// Numbers keep their input order and duplicates add the page again, while the map
			// keeps only the first entry. Numbers outside 1..count are skipped.
			foreach (var i in pageNumbers)
			{
				if (i > 0 && i <= count)
				{
					var j = 0;
					// Pages are found by linear enumeration, so each requested number costs up to
					// O(count).
					foreach (Page page in pages)
					{
						if (i - 1 == j)
						{
							if (pagesMap != null && !pagesMap.ContainsKey(i))
							{
								pagesMap[i] = i - 1;
							}
							res.Add(page);
							break;
						}
						j++;
					}
				}
			}

			return res;
		}
	}
}
