using System.Drawing;
using GrapeCity.ActiveReports.Chart.Graphics;

namespace ActiveReports.Chart.Internal
{
	/// <summary>
	/// Where an engine renders: the surface and the bounds on it, the graphics to draw with when
	/// there are any, the color filter of the device and the image map to fill.
	/// </summary>
	internal class BorderInfo
	{
		private static readonly Font defaultFont = new Font(FontFamily.GenericSansSerif, 9f);

		public Bar Surface { get; set; }

		public Rectangle Bounds { get; set; }

		public Bar ResourceDirectory { get; set; }

		public Rectangle ClientBounds { get; set; }

		public ColorFilter ColorExtender { get; set; }

		public ImageMap ImageMap { get; set; }

		/// <summary>The graphics drawn with; none for layout only.</summary>
		public virtual System.Drawing.Graphics Graphics
		{
			get { return null; }
		}

		public Font Font
		{
			get { return defaultFont; }
		}

		/// <summary>The color as the device shows it.</summary>
		public Color Color(Color color)
		{
			return ColorExtender != null ? ColorExtender.Apply(color) : color;
		}
	}
}
