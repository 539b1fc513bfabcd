using System.Collections.Generic;
using System.Linq;
using GrapeCity.ActiveReports.Document.Section.Document.Filters;

namespace GrapeCity.ActiveReports.Document.Section
{
	/// <summary>
	/// The pages of a document that a page range names, in the order it names them.
	/// </summary>
	public sealed class PageRangeDocument : IFilteredDocument
	{
		private readonly IFilteredDocument _document;
		private readonly string _range;
		private readonly IDictionary<int, int> _pagesMap;

		/// <summary>
		/// Filters the document by the range; the map, when given, receives each page number (1-based) that is
		/// passed on with its index (0-based) in the document.
		/// </summary>
		public PageRangeDocument(IFilteredDocument document, string range, IDictionary<int, int> pagesMap)
		{
			_document = document;
			_range = range;
			_pagesMap = pagesMap;
		}

		/// <summary>
		/// Gets the pages that the range names; a range that does not parse names every page.
		/// </summary>
		public IEnumerable<IFilteredPage> Pages
		{
			get
			{
				var pages = _document.Pages.ToList();
				if (!ParseCommaDelimitedPageList(_range, out var numbers))
					numbers = Enumerable.Range(1, pages.Count).ToList();
				foreach (var number in numbers)
				{
					if (number < 1 || number > pages.Count)
						continue;
					if (_pagesMap != null && !_pagesMap.ContainsKey(number))
						_pagesMap[number] = number - 1;
					yield return pages[number - 1];
				}
			}
		}

		/// <inheritdoc/>
		public int PagesCount => Pages.Count();

		/// <summary>
		/// Parses a page range such as "1-3, 5": page numbers and ascending spans separated by commas, in the
		/// order given. An empty range, or one with an item that is no number or span, does not parse.
		/// </summary>
		public static bool ParseCommaDelimitedPageList(string range, out IList<int> pageNumbers)
		{
			pageNumbers = new List<int>();
			if (string.IsNullOrWhiteSpace(range))
				return false;
			foreach (var item in range.Split(','))
			{
				var bounds = item.Split('-');
				if (bounds.Length > 2 || !int.TryParse(bounds[0].Trim(), out var first))
					return false;
				var last = first;
				if (bounds.Length == 2 && (!int.TryParse(bounds[1].Trim(), out last) || last < first))
					return false;
				for (var n = first; n <= last; n++)
					pageNumbers.Add(n);
			}
			return true;
		}
	}
}
