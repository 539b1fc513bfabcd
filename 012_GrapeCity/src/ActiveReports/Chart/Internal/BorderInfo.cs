using System.Drawing;
using GrapeCity.ActiveReports.Chart.Graphics;

namespace ActiveReports.Chart.Internal
{
	/// <summary>
	/// Where an engine renders: the surface and the bounds on it.
	/// </summary>
	internal class BorderInfo
	{
		public Bar Surface { get; set; }

		public Rectangle Bounds { get; set; }
	}
}
