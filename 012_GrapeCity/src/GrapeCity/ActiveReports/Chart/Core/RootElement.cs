using System.Drawing;
using ActiveReports.Chart.Internal;

namespace GrapeCity.ActiveReports.Chart.Core
{
	/// <summary>
	/// The root of a chart's element tree: the backdrop, under the chart's custom border.
	/// </summary>
	internal sealed class RootElement : LayoutItem
	{
		public BackdropElement Backdrop { get; set; }

		protected override void DrawContent(BorderInfo context)
		{
			if (Backdrop != null)
				using (Brush brush = new SolidBrush(context.Color(Backdrop.Color)))
					context.Graphics.FillRectangle(brush, Bounds);
		}
	}
}
