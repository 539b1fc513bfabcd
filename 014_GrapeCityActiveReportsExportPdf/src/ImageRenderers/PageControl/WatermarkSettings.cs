using System.Drawing;
using GrapeCity.ActiveReports.Drawing;

namespace GrapeCity.ActiveReports.ImageRenderers.PageControl
{
	/// <summary>
	/// The watermark that an export draws on the pages.
	/// </summary>
	public sealed class WatermarkSettings
	{
		public string Title { get; set; }
		public float Angle { get; set; }
		public FontInfo Font { get; set; }
		public Color Color { get; set; }
		public bool PrintOnly { get; set; }
	}
}
