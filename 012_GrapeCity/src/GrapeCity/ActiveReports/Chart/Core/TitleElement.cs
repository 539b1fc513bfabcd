/*
 * A title is fixed in thickness and flexible along its reading direction. It measures 24 across
 * its text and 0 along it, so its panel stretches it to fill the remaining length. Text is
 * centered both ways, and a vertical title is drawn through a rotated transform.
 */
using System.Drawing;
using ActiveReports.Chart.Internal;

namespace GrapeCity.ActiveReports.Chart.Core
{
	/// <summary>
	/// A line of text across its space, or up it when vertical.
	/// </summary>
	internal sealed class TitleElement : LayoutItem
	{
		private const float LineHeight = 24f;

		public string Text { get; set; }

		public bool Vertical { get; set; }

		public GrapeCity.ActiveReports.Chart.Core.Objects.Alignment Alignment { get; set; } = GrapeCity.ActiveReports.Chart.Core.Objects.Alignment.Center;

		public Color ForeColor { get; set; } = Color.Black;

		public override float Measure(LayoutPanel.Orientation orientation)
		{
			// A horizontal title measures 24 vertically and 0 horizontally, and a vertical title
			// is the reverse. In a vertical panel, a horizontal title therefore gets a 24-high
			// strip.
			return (orientation == LayoutPanel.Orientation.Horizontal) == Vertical ? LineHeight : 0f;
		}

		protected override void DrawContent(BorderInfo context)
		{
			// With no text nothing is drawn here, but LayoutItem.Draw still draws the borders.
			if (string.IsNullOrEmpty(Text))
				return;
			using (StringFormat format = new StringFormat())
			using (Brush brush = new SolidBrush(context.Color(ForeColor)))
			{
				format.Alignment = StringAlignment.Center;
				format.LineAlignment = StringAlignment.Center;
				if (!Vertical)
				{
					context.Graphics.DrawString(Text, context.Font, brush, Bounds, format);
					return;
				}
				// Vertical text reads upwards: drawn across the turned space.
				System.Drawing.Drawing2D.GraphicsState state = context.Graphics.Save();
				// The origin is moved to the center and turned -90 degrees so the text reads
				// bottom to top. Width and height are swapped in the centered rectangle, and
				// Restore keeps the transform from leaking into later drawing.
				context.Graphics.TranslateTransform(Bounds.X + Bounds.Width / 2, Bounds.Y + Bounds.Height / 2);
				context.Graphics.RotateTransform(-90f);
				context.Graphics.DrawString(Text, context.Font, brush, new RectangleF(-Bounds.Height / 2, -Bounds.Width / 2, Bounds.Height, Bounds.Width), format);
				context.Graphics.Restore(state);
			}
		}
	}
}
