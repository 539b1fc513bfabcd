using System;
using System.Collections;
using System.Collections.Generic;
using GrapeCity.ActiveReports.Core.Document;

namespace GrapeCity.ActiveReports.Document.Section
{
	/// <summary>
	/// The pages of a section document, in order.
	/// </summary>
	public sealed class Pages : IPagesCollection<Page>, IEnumerable<Page>
	{
		private readonly List<Page> _pages = new List<Page>();

		/// <inheritdoc/>
		public int Count => _pages.Count;

		/// <inheritdoc/>
		public Page this[int index] => _pages[index];

		/// <summary>
		/// Adds a page at the end.
		/// </summary>
		public void Add(Page page) => _pages.Add(page);

		/// <summary>
		/// Adds pages at the end, in their order. The pages are shared, not copied.
		/// </summary>
		public void AddRange(IEnumerable<Page> pages) => _pages.AddRange(pages);

		/// <summary>
		/// Removes every page.
		/// </summary>
		public void Clear() => _pages.Clear();

		/// <summary>
		/// Gets the identifier of the page at the index.
		/// </summary>
		internal Guid GetIdentifierByIndexInternal(int index) => _pages[index].Identifier;

		/// <inheritdoc/>
		public IEnumerator<Page> GetEnumerator() => _pages.GetEnumerator();

		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}
}
