/*
 * Chooses the chart drawing canvas for a Graphics: a GDI canvas by default, or a cross-platform
 * canvas that also receives the font resolver, which the GDI path ignores. One shared Instance is
 * exposed.
 */
using System.ComponentModel;
using System.Drawing;
using GrapeCity.ActiveReports.Chart.Graphics;
using GrapeCity.ActiveReports.Chart.Graphics.Devices;
using GrapeCity.ActiveReports.Win.Internal;

namespace GrapeCity.ActiveReports.Win.Services
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	public sealed class ChartCanvasFactory : IChartCanvasFactory
	{
		public static readonly ChartCanvasFactory Instance = new ChartCanvasFactory();

		public Canvas CreateCanvas(Graphics graphics, bool crossPlatForm, IFontResolver fonts = null)
		{
			if (!crossPlatForm)
				return new CanvasGdi(graphics);
			return new CrossPlatformCanvas(graphics, fonts);
		}
	}
}
