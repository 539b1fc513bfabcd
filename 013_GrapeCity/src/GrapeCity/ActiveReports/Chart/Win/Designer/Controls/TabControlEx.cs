using System.Drawing;
using System.Windows.Forms;

namespace GrapeCity.ActiveReports.Chart.Win.Designer.Controls
{
	/// <summary>
	/// A TabControl that draws its tabs itself: the selected tab in ActiveFrameColor, the others in
	/// InactiveColor, framed in OutlineColor, captions in TabFont and TextColor.
	/// </summary>
	internal class TabControlEx : TabControl
	{
		public TabControlEx()
		{
			DrawMode = TabDrawMode.OwnerDrawFixed;
		}

		public Color ActiveFrameColor { get; set; } = SystemColors.Control;

		public Color InactiveColor { get; set; } = SystemColors.ControlDark;

		public Color InactiveFrameColor { get; set; } = SystemColors.ControlLight;

		public Color OutlineColor { get; set; } = SystemColors.ControlDarkDark;

		public Color TextColor { get; set; } = SystemColors.ControlText;

		public Font TabFont { get; set; }

		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			Rectangle bounds = GetTabRect(e.Index);
			using (var fill = new SolidBrush(e.Index == SelectedIndex ? ActiveFrameColor : InactiveColor))
				e.Graphics.FillRectangle(fill, bounds);
			using (var outline = new Pen(OutlineColor))
				e.Graphics.DrawRectangle(outline, bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
			TextRenderer.DrawText(e.Graphics, TabPages[e.Index].Text, TabFont ?? Font, bounds, TextColor);
			base.OnDrawItem(e);
		}
	}
}
