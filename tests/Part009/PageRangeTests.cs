/*
 * Exercises a page-range filter over a stub document of five pages. The range string picks single
 * pages and spans in its own order, keeps repeats and drops numbers past the last page. Each
 * 1-based page number is recorded against its 0-based index once. A range that fails to parse, is
 * empty or runs backwards keeps every page.
 */
using System.Collections.Generic;
using System.Linq;
using GrapeCity.ActiveReports.Document.Section;
using GrapeCity.ActiveReports.Document.Section.Document.Filters;
using Xunit;

namespace Tests.Part009
{
	public class PageRangeTests
	{
		/// <summary>
		/// Minimal document that serves whatever pages PageList holds.
		/// </summary>
		private sealed class Document : IFilteredDocument
		{
			public List<IFilteredPage> PageList = new List<IFilteredPage>();
			public IEnumerable<IFilteredPage> Pages => PageList;
			public int PagesCount => PageList.Count;
		}

		private static (Document, Page[]) FivePages()
		{
			var document = new Document();
			var pages = Enumerable.Range(0, 5).Select(_ => new Page()).ToArray();
			foreach (var page in pages)
				document.PageList.Add(new FilteredPage(page, page.Identifier));
			return (document, pages);
		}

		[Fact]
		public void RangeNamesPagesAndSpansInItsOrderAndMapsEachOnce()
		{
			var (document, pages) = FivePages();
			var map = new Dictionary<int, int>();
			// Trace: 4 gives index 3 and 1-2 gives 0 and 1. 9 is past five pages and is dropped.
			// The second 1 repeats index 0 but adds no new map entry.
			var filtered = new PageRangeDocument(document, "4, 1-2,9,1", map).Pages.Select(p => p.Identifier).ToArray();
			Assert.Equal(new[] { pages[3], pages[0], pages[1], pages[0] }.Select(p => p.Identifier), filtered);
			Assert.Equal(new Dictionary<int, int> { [4] = 3, [1] = 0, [2] = 1 }, map);
		}

		[Fact]
		public void RangeThatDoesNotParseNamesEveryPage()
		{
			var (document, _) = FivePages();
			Assert.Equal(5, new PageRangeDocument(document, "2-x", null).PagesCount);
			Assert.Equal(5, new PageRangeDocument(document, "", null).PagesCount);
			Assert.Equal(5, new PageRangeDocument(document, "3-1", null).PagesCount);
		}
	}
}
