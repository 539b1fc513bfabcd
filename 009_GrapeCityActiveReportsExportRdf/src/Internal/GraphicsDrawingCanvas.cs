/*
 * Adapts a System.Drawing graphics to the chart's canvas interface. Each fill, stroke or text call
 * makes its own brush or pen, uses it once and disposes it. PushState and PopState must come in
 * pairs: a push saves the graphics state, including its transform and clip, on a stack, and a pop
 * restores the latest one. A pop with nothing pushed throws from the stack.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends;

namespace GrapeCity.ActiveReports.Export.Rdf.Internal
{
	/// <summary>
	/// A chart's drawing surface over a System.Drawing graphics (a picture of the chart): paths filled and
	/// stroked, texts and images drawn in the graphics' units, states saved and restored with its clip.
	/// </summary>
	internal sealed class GraphicsDrawingCanvas : IDrawingCanvas
	{
		private readonly Graphics _graphics;
		private readonly Stack<GraphicsState> _states = new Stack<GraphicsState>();

		public GraphicsDrawingCanvas(Graphics graphics)
		{
			_graphics = graphics;
		}

		/// <summary>
		/// Only AntiAlias and None map across by name. Any other GDI+ mode, such as HighQuality,
		/// reads back as Default, so a mode set outside this class may not read back as it was set.
		/// </summary>
		public SmoothingModeEx SmoothingMode
		{
			get => _graphics.SmoothingMode == System.Drawing.Drawing2D.SmoothingMode.AntiAlias ? SmoothingModeEx.AntiAlias
				: _graphics.SmoothingMode == System.Drawing.Drawing2D.SmoothingMode.None ? SmoothingModeEx.None : SmoothingModeEx.Default;
			set => _graphics.SmoothingMode = value == SmoothingModeEx.AntiAlias ? System.Drawing.Drawing2D.SmoothingMode.AntiAlias
				: value == SmoothingModeEx.None ? System.Drawing.Drawing2D.SmoothingMode.None : System.Drawing.Drawing2D.SmoothingMode.Default;
		}

		public void PushState() => _states.Push(_graphics.Save());

		public void PopState() => _graphics.Restore(_states.Pop());

		public void IntersectClip(RectangleF bounds) => _graphics.IntersectClip(bounds);

		public void FillPath(Color color, GraphicsPath path)
		{
			using (var brush = new SolidBrush(color))
				_graphics.FillPath(brush, path);
		}

		public void DrawPath(Color color, float width, float[] dashPattern, GraphicsPath path)
		{
			using (var pen = new Pen(color, width))
			{
				// A null pattern leaves the pen's default solid line.
				if (dashPattern != null)
					pen.DashPattern = dashPattern;
				_graphics.DrawPath(pen, path);
			}
		}

		public void DrawString(string text, Font font, Color color, PointF location)
		{
			using (var brush = new SolidBrush(color))
				_graphics.DrawString(text, font, brush, location, StringFormat.GenericTypographic);
		}

		public void DrawImage(Image image, RectangleF bounds) => _graphics.DrawImage(image, bounds);
	}
}
