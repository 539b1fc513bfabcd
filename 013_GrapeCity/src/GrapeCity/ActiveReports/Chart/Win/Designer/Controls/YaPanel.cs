using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace GrapeCity.ActiveReports.Chart.Win.Designer.Controls
{
	/// <summary>
	/// A panel with a title bar: its Text in TitleFont and TitleColor on a gradient from StartColor to
	/// EndColor, framed in BorderColor. An expandable panel in the Collapsed state shows only the bar.
	/// </summary>
	internal class YaPanel : Panel
	{
		private Font titleFont;
		private Color titleColor = Color.White;
		private Color startColor = Color.SteelBlue;
		private Color endColor = Color.Navy;
		private Color borderColor = Color.SteelBlue;
		private int borderWidth = 1;
		private LinearGradientMode gradientMode = LinearGradientMode.Vertical;
		private PanelState panelState = PanelState.Expanded;
		private int expandedHeight;

		public YaPanel()
		{
			SetStyle(ControlStyles.ResizeRedraw, true);
		}

		public Font TitleFont
		{
			get { return titleFont ?? Font; }
			set { titleFont = value; Invalidate(); }
		}

		public Color TitleColor { get { return titleColor; } set { titleColor = value; Invalidate(); } }

		public Color StartColor { get { return startColor; } set { startColor = value; Invalidate(); } }

		public Color EndColor { get { return endColor; } set { endColor = value; Invalidate(); } }

		public Color BorderColor { get { return borderColor; } set { borderColor = value; Invalidate(); } }

		public int BorderWidth { get { return borderWidth; } set { borderWidth = value; Invalidate(); } }

		public LinearGradientMode GradientMode { get { return gradientMode; } set { gradientMode = value; Invalidate(); } }

		public bool Expandable { get; set; }

		public PanelState PanelState
		{
			get { return panelState; }
			set
			{
				if (panelState == value)
					return;
				panelState = value;
				if (!Expandable)
					return;
				if (value == PanelState.Collapsed)
				{
					expandedHeight = Height;
					Height = TitleHeight;
				}
				else if (expandedHeight > 0)
					Height = expandedHeight;
			}
		}

		private int TitleHeight
		{
			get { return TitleFont.Height + 4; }
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (string.IsNullOrEmpty(Text))
				return;
			Rectangle bar = new Rectangle(0, 0, Width, TitleHeight);
			using (var brush = new LinearGradientBrush(bar, startColor, endColor, gradientMode))
				e.Graphics.FillRectangle(brush, bar);
			TextRenderer.DrawText(e.Graphics, Text, TitleFont, new Point(2, 2), titleColor);
			if (borderWidth > 0)
				using (var pen = new Pen(borderColor, borderWidth))
					e.Graphics.DrawRectangle(pen, 0, 0, Width - borderWidth, Height - borderWidth);
		}
	}
}
