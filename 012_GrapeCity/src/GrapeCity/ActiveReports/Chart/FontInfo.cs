using System.Drawing;

namespace GrapeCity.ActiveReports.Chart
{
	/// <summary>
	/// The font and color of a chart text.
	/// </summary>
	public sealed class FontInfo : Item
	{
		private System.Drawing.Font font = new System.Drawing.Font(FontFamily.GenericSansSerif, 8f);
		private Color color = Color.Black;

		public System.Drawing.Font Font
		{
			get { return font; }
			set { font = value; Changed(); }
		}

		public Color Color
		{
			get { return color; }
			set { color = value; Changed(); }
		}
	}
}
