using System.Collections.Generic;
using System.Linq;
using GrapeCity.ActiveReports.Document;
using GrapeCity.ActiveReports.Document.Section;
using GrapeCity.ActiveReports.Rendering.Components.ToC;
using GrapeCity.ActiveReports.Viewer.Common.Internal;
using GrapeCity.Viewer.Common.Implementation;

namespace GrapeCity.Viewer.Common.Model
{
	/// <summary>
	/// The document a viewer shows: its pages and its table of contents.
	/// </summary>
	public class DocumentModel : ActiveModel
	{
		/// <summary>
		/// The document of a viewer that shows none: no pages, no contents.
		/// </summary>
		public static readonly DocumentModel NullInstance = new DocumentModel();

		private DocumentModel()
		{
			Pages = new NotificationCollection<PageView>();
			Bookmarks = new TocTreeNode(null, 0, 0);
		}

		/// <summary>
		/// The pages of a section document (the first <paramref name="maxPages"/> of them, when that is above 0),
		/// and its bookmarks as the table of contents.
		/// </summary>
		public DocumentModel(SectionDocument document, int maxPages = 0)
		{
			Source = document;
			var pages = maxPages > 0 ? document.Pages.Take(maxPages) : document.Pages;
			Pages = new NotificationCollection<PageView>(pages.Select(page => new SectionPageView(page)));
			Bookmarks = new TocTreeNode(null, 0, 0);
			AddNodes(Bookmarks, document.Bookmarks);
		}

		private static void AddNodes(TocTreeNode parent, IEnumerable<BookmarkNode> bookmarks)
		{
			foreach (var bookmark in bookmarks)
			{
				var node = new TocTreeNode(bookmark.Label, bookmark.PageNumber - 1, bookmark.Top);
				AddNodes(node, bookmark.Children);
				parent.Add(node);
			}
		}

		/// <summary>
		/// The section document shown, or null.
		/// </summary>
		public SectionDocument Source { get; }

		public INotificationCollection<PageView> Pages { get; }

		/// <summary>
		/// The root of the table of contents; its entries are the top-level bookmarks.
		/// </summary>
		public TocTreeNode Bookmarks { get; }
	}
}
