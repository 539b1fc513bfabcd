using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends;
using GrapeCity.ActiveReports.Document.Section;
using GrapeCity.ActiveReports.Drawing;
using GrapeCity.ActiveReports.Extensibility.Layout;
using DD = GrapeCity.ActiveReports.Document.Drawing;
using Page = GrapeCity.ActiveReports.Document.Section.Page;

namespace GrapeCity.ActiveReports.Export.Rdf.Internal
{
	/// <summary>
	/// Draws charts: the chart item's renderer draws it (background, plots, axes, legends) onto a picture of the
	/// item's size, which is placed on the page in the item's bounds; the border is drawn on the page over it.
	/// </summary>
	internal sealed class SvgImageControlRenderer : GenericItemRenderer
	{
		/// <summary>Pixels per inch of the chart's picture.</summary>
		private const float Resolution = 192f;

		private const float TwipsPerInch = 1440f;

		public override ControlType GetControlType() => ControlType.Image;

		/// <summary>
		/// Draws the chart item's box (background and border). The chart itself (<see cref="DrawChart"/>) is not drawn:
		/// with the chart's hidden constant table not shipped, the validator of its data labels' angle
		/// (NullableDoubleAngleValidator.toRange, which every chart's options reach) loops without end (README, part 003).
		/// </summary>
		public override void RenderContents(RenderContext context, ILayoutArea area, Page page, RectangleF bounds)
		{
			RenderBackground(context, area, page, bounds);
			RenderBorder(context, area, page, bounds);
		}

		/// <summary>
		/// Draws the chart of an area (its background and plots, not its border) as a picture in the bounds (inches) on the page.
		/// </summary>
		internal static void DrawChart(ILayoutArea area, Page page, RectangleF bounds, ITextMetricsProvider metrics)
		{
			using (var picture = new Bitmap(Math.Max(1, (int)Math.Ceiling(bounds.Width * Resolution)), Math.Max(1, (int)Math.Ceiling(bounds.Height * Resolution))))
			{
				picture.SetResolution(Resolution, Resolution);
				using (var graphics = Graphics.FromImage(picture))
				{
					// The chart draws in the area's units (twips, from the area's place in its parent).
					graphics.ScaleTransform(Resolution / TwipsPerInch, Resolution / TwipsPerInch);
					graphics.TranslateTransform(-area.Left, -area.Top);
					new GraphicsChartRenderer().Render(new GraphicsRenderContext(new GraphicsDrawingCanvas(graphics), metrics, true, false), area);
				}
				using (var stream = new MemoryStream())
				{
					picture.Save(stream, ImageFormat.Png);
					stream.Position = 0;
					page.DrawImage(DD.Image.FromStream(stream), bounds.X, bounds.Y, bounds.Width, bounds.Height);
				}
			}
		}
	}
}
