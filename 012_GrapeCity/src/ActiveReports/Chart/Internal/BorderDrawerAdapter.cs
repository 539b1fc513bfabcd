/*
 * Adapts a custom border drawer to IDrawTarget: Draw forwards bounds and border to the drawer, and
 * GetCanvas turns the drawer's measured BorderSizes into a DrawCanvas.
 */
using GrapeCity.ActiveReports.Chart;
using System.Drawing;

namespace ActiveReports.Chart.Internal {
	internal class BorderDrawerAdapter : IDrawTarget
	{
		private ICustomBorderDrawer drawer;

		private BorderDrawerAdapter()
		{
		}

		public BorderDrawerAdapter(ICustomBorderDrawer drawer)
		{
			this.drawer = drawer;
		}

		public void Draw(RectangleF bounds, BorderInfo border)
		{
			drawer.DrawBorder(bounds, border);
		}

		public DrawCanvas GetCanvas()
		{
			return drawer.MeasureBorder().ToNativeBorders();
		}
	}
}
