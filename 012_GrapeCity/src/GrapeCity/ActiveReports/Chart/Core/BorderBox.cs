/*
 * Draws a rectangular border of one color and pixel width inside the given bounds; a width of zero
 * or less draws nothing.
 */
using System.Drawing;
using ActiveReports.Chart.Internal;

namespace GrapeCity.ActiveReports.Chart.Core
{
	/// <summary>
	/// A plain border drawn inside an element's bounds.
	/// </summary>
	internal sealed class BorderBox
	{
		public BorderBox(Color color, int width)
		{
			Color = color;
			Width = width;
		}

		public Color Color { get; }

		public int Width { get; }

		public void Draw(BorderInfo context, RectangleF bounds)
		{
			if (Width <= 0)
				return;
			using (Pen pen = new Pen(context.Color(Color), Width))
			{
				// Inset keeps the stroke within the bounds, and the -1 keeps the right and bottom
				// edges on the last pixel inside.
				pen.Alignment = System.Drawing.Drawing2D.PenAlignment.Inset;
				context.Graphics.DrawRectangle(pen, bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
			}
		}
	}
}
