using System.Drawing;

namespace GrapeCity.ActiveReports.Chart.Core
{
	/// <summary>
	/// An element of the layout tree; its Layout, when set, arranges its children inside it.
	/// </summary>
	internal class LayoutItem
	{
		public LayoutPanel Layout { get; set; }

		public bool Visible { get; set; } = true;

		/// <summary>The bounds given by the last Arrange.</summary>
		public RectangleF Bounds { get; private set; }

		public virtual void Arrange(RectangleF bounds)
		{
			Bounds = bounds;
			if (Layout != null)
				Layout.Arrange(bounds);
		}
	}
}
