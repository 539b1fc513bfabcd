using System.Collections.Generic;

namespace GrapeCity.Viewer.Common.ViewModel
{
	/// <summary>
	/// The places of a page (0-based) that the viewer highlights, such as the hits of a search.
	/// </summary>
	public class HighlightPage
	{
		public HighlightPage(int pageIndex, IList<HighlightArea> areas)
		{
			PageIndex = pageIndex;
			Areas = areas;
		}

		public int PageIndex { get; }

		public IList<HighlightArea> Areas { get; }
	}

	/// <summary>
	/// A highlighted place of a page; its bounds are in inches.
	/// </summary>
	public class HighlightArea
	{
		public HighlightArea(Rect bounds)
		{
			Bounds = bounds;
		}

		public Rect Bounds { get; }
	}
}
