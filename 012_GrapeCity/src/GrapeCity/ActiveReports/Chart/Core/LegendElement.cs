/*
 * Gives the legend a fixed size and draws one 18-pixel row for each entry: a 10x10 color square at
 * left, then the entry's text in the context's font.
 */
using System.Collections.Generic;
using System.Drawing;
using ActiveReports.Chart.Internal;

namespace GrapeCity.ActiveReports.Chart.Core
{
	/// <summary>
	/// The lines of a legend, each a color mark and a text, one under another.
	/// </summary>
	internal sealed class LegendElement : LayoutItem
	{
		private const float Width = 110f;
		private const float LineHeight = 18f;

		public List<LegendEntry> Marks { get; } = new List<LegendEntry>();

		public bool StackedOnVertical { get; set; }

		public int GridColumnCount { get; set; }

		public int GridRowCount { get; set; }

		public override float Measure(LayoutPanel.Orientation orientation)
		{
			// The height is 8 of padding plus 18 per line, and at least one line is counted. So
			// three marks give 62, and an empty legend still takes 26.
			return orientation == LayoutPanel.Orientation.Horizontal ? Width : 8f + LineHeight * System.Math.Max(1, Marks.Count);
		}

		protected override void DrawContent(BorderInfo context)
		{
			// Rows start 4 below the top, half of the 8 of padding added in Measure.
			float y = Bounds.Y + 4f;
			foreach (LegendEntry mark in Marks)
			{
				using (Brush brush = new SolidBrush(context.Color(mark.Color)))
					context.Graphics.FillRectangle(brush, Bounds.X + 4f, y + 4f, 10f, 10f);
				using (Brush text = new SolidBrush(context.Color(Color.Black)))
					context.Graphics.DrawString(mark.Text ?? string.Empty, context.Font, text, Bounds.X + 18f, y + 2f);
				y += LineHeight;
			}
		}
	}
}
