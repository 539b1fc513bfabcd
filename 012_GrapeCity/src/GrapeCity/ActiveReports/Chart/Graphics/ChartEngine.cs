using System.Drawing;
using ActiveReports.Chart.Internal;
using GrapeCity.ActiveReports.Chart.Core;

namespace GrapeCity.ActiveReports.Chart.Graphics
{
	/// <summary>
	/// Holds the element tree a chart transfers to it and lays it out in the bounds it renders to.
	/// </summary>
	internal sealed class ChartEngine
	{
		public BorderInfo Border { get; set; }

		/// <summary>The root of the element tree.</summary>
		public LayoutItem GraphSemantics { get; } = new LayoutItem();

		public void Render(RectangleF bounds)
		{
			GraphSemantics.Arrange(bounds);
		}
	}
}
