/*
 * Adapts a Canvas to the BorderInfo rendering context. Its Graphics property returns the canvas's
 * graphics, which the chart engine draws on.
 */
using ActiveReports.Chart.Internal;

namespace GrapeCity.ActiveReports.Chart.Graphics
{
	/// <summary>
	/// Renders onto a canvas.
	/// </summary>
	internal sealed class CanvasRenderContext : BorderInfo
	{
		private readonly Canvas canvas;

		public CanvasRenderContext(Canvas canvas)
		{
			this.canvas = canvas;
		}

		public override System.Drawing.Graphics Graphics
		{
			get { return canvas.Graphics; }
		}
	}
}
