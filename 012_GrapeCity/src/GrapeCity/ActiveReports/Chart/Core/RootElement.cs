using System.Drawing;
using ActiveReports.Chart.Internal;

namespace GrapeCity.ActiveReports.Chart.Core
{
	/// <summary>
	/// The root of a chart's element tree: the backdrop, and a custom border whose measured sides
	/// are kept free of the content.
	/// </summary>
	internal sealed class RootElement : LayoutItem
	{
		public BackdropElement Backdrop { get; set; }

		public IDrawTarget CustomBorder { get; set; }

		protected override RectangleF ContentBounds(RectangleF bounds)
		{
			bounds = base.ContentBounds(bounds);
			if (CustomBorder != null)
			{
				DrawCanvas sides = CustomBorder.GetCanvas();
				bounds = RectangleF.FromLTRB(bounds.Left + sides.cap, bounds.Top + sides.car, bounds.Right - sides.caq, bounds.Bottom - sides.cas);
			}
			return bounds;
		}

		protected override void DrawContent(BorderInfo context)
		{
			if (Backdrop != null)
				using (Brush brush = new SolidBrush(context.Color(Backdrop.Color)))
					context.Graphics.FillRectangle(brush, Bounds);
			if (CustomBorder != null)
				CustomBorder.Draw(Bounds, context);
		}
	}
}
