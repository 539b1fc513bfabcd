using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Document.Section
{
	/// <summary>
	/// A bookmark of a document: its label, the page (1-based) and vertical position (inches) it leads to,
	/// and the bookmarks nested in it.
	/// </summary>
	public sealed class BookmarkNode
	{
		internal BookmarkNode(string label, int pageNumber, float top)
		{
			Label = label;
			PageNumber = pageNumber;
			Top = top;
		}

		public string Label { get; }
		public int PageNumber { get; internal set; }
		public float Top { get; internal set; }
		public BookmarksCollection Children { get; } = new BookmarksCollection();
	}

	/// <summary>
	/// Bookmarks of a document, in page order.
	/// </summary>
	public sealed class BookmarksCollection : List<BookmarkNode>
	{
		/// <summary>
		/// Builds the bookmark tree of the pages. A label with backslashes is a path: "Sales\East" is the bookmark
		/// "East" nested in "Sales"; a parent that no page names leads where its first child does.
		/// </summary>
		internal static BookmarksCollection FromPages(IEnumerable<Page> pages)
		{
			var root = new BookmarksCollection();
			var pageNumber = 0;
			foreach (var page in pages)
			{
				pageNumber++;
				foreach (var bookmark in page.Bookmarks)
				{
					var level = root;
					var parts = bookmark.Label.Split('\\');
					for (var i = 0; i < parts.Length; i++)
					{
						var node = i < parts.Length - 1 ? level.Find(n => n.Label == parts[i]) : null;
						if (node == null)
						{
							node = new BookmarkNode(parts[i], pageNumber, bookmark.Top);
							level.Add(node);
						}
						level = node.Children;
					}
				}
			}
			return root;
		}
	}
}
