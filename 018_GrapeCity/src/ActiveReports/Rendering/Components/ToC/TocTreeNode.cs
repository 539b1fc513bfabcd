using System.Collections.ObjectModel;

namespace GrapeCity.ActiveReports.Rendering.Components.ToC
{
	/// <summary>
	/// An entry of a document's table of contents: its label, the page (0-based) and vertical position (inches)
	/// it leads to, and the entries nested in it. The root of the tree has no label of its own.
	/// </summary>
	public class TocTreeNode : ObservableCollection<TocTreeNode>
	{
		public TocTreeNode(string label, int pageIndex, float top)
		{
			Label = label;
			PageIndex = pageIndex;
			Top = top;
		}

		public string Label { get; }

		public int PageIndex { get; }

		public float Top { get; }

		public bool IsLeaf => Count == 0;
	}
}
