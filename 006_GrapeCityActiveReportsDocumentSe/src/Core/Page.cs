using System;
using System.Collections.Generic;
using GrapeCity.ActiveReports.Document.Drawing;
using GrapeCity.ActiveReports.Document.Section;

namespace GrapeCity.ActiveReports.Core.Document
{
	/// <summary>
	/// A page of a document: the fonts it selects and the drawing items in the order they were drawn.
	/// </summary>
	public class Page
	{
		/// <summary>
		/// Gets the identifier of the page.
		/// </summary>
		public Guid Identifier { get; internal set; } = Guid.NewGuid();

		/// <summary>
		/// Gets the fonts the page selects; a SelectFont item refers to one by its index.
		/// </summary>
		public IList<Font> Fonts { get; } = new List<Font>();

		/// <summary>
		/// Gets the drawing items of the page, in drawing order.
		/// </summary>
		public IList<CanvasItem> CanvasItems { get; } = new List<CanvasItem>();
	}
}
