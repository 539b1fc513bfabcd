using System;
using System.Collections.Generic;
using System.Linq;
using GrapeCity.ActiveReports.Document.Drawing;

namespace GrapeCity.ActiveReports.Document.Section.Document.Filters
{
	/// <summary>
	/// The pages of a document as a filter (a page range, say) passes them on.
	/// </summary>
	public interface IFilteredDocument
	{
		IEnumerable<IFilteredPage> Pages { get; }

		int PagesCount { get; }
	}

	/// <summary>
	/// A page as a filter passes it on: its identifier, fonts and drawing items.
	/// </summary>
	public interface IFilteredPage
	{
		Guid Identifier { get; }

		IList<Font> Fonts { get; }

		IList<CanvasItem> CanvasItems { get; }
	}

	/// <summary>
	/// A page of a document, found by its identifier in the document's pages, or a lone page.
	/// </summary>
	public sealed class FilteredPage : IFilteredPage
	{
		private readonly Core.Document.Page _page;

		/// <summary>
		/// Wraps the page of the pages that has the identifier.
		/// </summary>
		public FilteredPage(Pages pages, Guid identifier)
		{
			_page = pages.First(p => p.Identifier == identifier);
			Identifier = identifier;
		}

		/// <summary>
		/// Wraps a lone page under the identifier.
		/// </summary>
		public FilteredPage(Core.Document.Page page, Guid identifier)
		{
			_page = page;
			Identifier = identifier;
		}

		public Guid Identifier { get; }

		public IList<Font> Fonts => _page.Fonts;

		public IList<CanvasItem> CanvasItems => _page.CanvasItems;
	}
}
