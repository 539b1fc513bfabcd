using System.Drawing;
using System.Windows.Forms;

namespace GrapeCity.ActiveReports.Chart.Win.Designer.Controls
{
	/// <summary>A panel that draws its title (its Text) in TitleFont along its top edge.</summary>
	internal class YaPanel : Panel
	{
		private Font titleFont;

		public Font TitleFont
		{
			get { return titleFont ?? Font; }
			set { titleFont = value; Invalidate(); }
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (!string.IsNullOrEmpty(Text))
				TextRenderer.DrawText(e.Graphics, Text, TitleFont, new Point(2, 1), ForeColor);
		}
	}
}
