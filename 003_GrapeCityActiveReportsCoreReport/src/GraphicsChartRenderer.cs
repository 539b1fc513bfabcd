/*
 * Draws a chart report item into a graphics context in three steps: background frame, then the
 * chart clipped to the item's area, then the border frame on top. The canvas state is pushed
 * before clipping and popped after ChartRenderer.Render, so the clip does not carry into later
 * drawing.
 */
using System.Drawing;
using GrapeCity.ActiveReports.Core.ReportItems.Chart.Rendering;
using GrapeCity.ActiveReports.Drawing;
using GrapeCity.ActiveReports.Extensibility.Layout;
using GrapeCity.ActiveReports.Extensibility.Rendering;
using GrapeCity.ActiveReports.Rendering;
using GrapeCity.ActiveReports.Rendering.GraphicalRenderers;
using GrapeCity.ActiveReports.Rendering.Text;
using I = GrapeCity.ActiveReports.Core.ReportItems.Chart.RenderComponent;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class GraphicsChartRenderer : IGraphicsRenderer, IRenderer
	{
		public void Render(GraphicsRenderContext context, ILayoutArea area)
		{
			if (area.ReportItem == null)
				return;

			var chart = (RenderComponent.IChart)area.ReportItem;
			var textLayoutService = new TextLayoutService(area.ReportItem.Style.Language);

			var bounds = new RectangleF(area.Left, area.Top, area.Width, area.Height);

			ITextMetricsProvider provider = context.MetricsProvider;

			GraphicalUtils.RenderFrame(context, area, context.DoBackground, false);

            var canvas = context.Canvas;
            canvas.PushState();
            canvas.IntersectClip(bounds);

            // For a nested area with a static content range, the chart is laid out at full item
            // size, shifted back by the range start, while the clip above keeps the original area.
            // For example, left 100, StartHorzRange 40 and ItemWidth 500 give left 60, width 500.
            if (area.Parent != null)
            {
	            if (area.ContentRange is IStaticContentRange repeatableRange)
	            {
		            bounds = new RectangleF(area.Left - repeatableRange.StartHorzRange,
			            area.Top - repeatableRange.StartVertRange,
			            repeatableRange.ItemWidth,
			            repeatableRange.ItemHeight);
	            }
			}

            ChartRenderer.Render(chart, provider, canvas, area, bounds, textLayoutService);

            canvas.PopState();
			GraphicalUtils.RenderFrame(context, area, false, context.DoBorders);
		}
	}
}
