/*
 * Draws a report shape (rectangle, rounded rectangle or ellipse) onto a page canvas by one of
 * three routes chosen in Render: native canvas primitives, an SVG string, or a PNG bitmap. The SVG
 * and PNG routes size an off-screen surface from the shape's bounds in inches times the device DPI
 * and shrink it slightly so the outline stays inside. Both then share RenderToGc, which fills with
 * the brush from CreateFillBrush and strokes the outline. The result is placed back into the
 * original bounds on the page.
 */
using System;
using System.Text;
using System.IO;
using System.Numerics;
using System.Drawing;
using System.Drawing.Imaging;
using SectionModel = GrapeCity.ActiveReports.SectionReportModel;
using GrapeCity.ActiveReports.Document.Section;
using GrapeCity.ActiveReports.Document.Drawing;
using GrapeCity.Documents.Drawing;
using GrapeCity.Documents.Imaging;
using GrapeCity.Documents.Svg;
using Brush = GrapeCity.Documents.Drawing.Brush;
using SolidBrush = GrapeCity.Documents.Drawing.SolidBrush;

namespace GrapeCity.ActiveReports.Internal
{
	/// <summary>
	/// Stateless helper; every method takes the shape and target explicitly, so nothing is shared
	/// between calls.
	/// </summary>
	internal static class ShapeRenderer
	{
		/// <summary>
		/// Passed as the precision argument to the rounded-path and outline helpers in RenderToGc.
		/// </summary>
		private const float Precision = 0.01f;
		private const float PointsPerInch = 72F;

		/// <summary>
		/// Bounds are the shape's location and size shifted by pageOffset. Cross-platform mode uses
		/// PNG for pattern fills and SVG for everything else. Other modes draw natively only when
		/// there is no background, and otherwise use PNG.
		/// </summary>
		public static void Render(SectionModel.Shape shape, GrapeCity.ActiveReports.Document.Section.DrawCanvas page, PointF pageOffset, float startPos, float endPos)
		{
			RectangleF bounds = new RectangleF(shape.Location, shape.Size);
			bounds.Offset(pageOffset);
			switch (shape.CompatibilityMode)
			{
				case Document.CompatibilityModes.CrossPlatform:
					if (shape.BackgroundStyle == SectionModel.BackgroundStyle.Pattern)
						RenderAsPng(shape, page, bounds);
					else
						RenderAsSvg(shape, page, bounds);
					return;
				default:
					if (shape.BackgroundStyle == SectionModel.BackgroundStyle.None)
					{
						RenderAsNativeCanvasItems(shape, page, bounds);
						return;
					}
					RenderAsPng(shape, page, bounds);
					break;
			}
			// Reached only on the non-cross-platform PNG path, because every other branch returns
			// before it; it resets the page back colour after the image is drawn.
			page.BackColor = Color.Transparent;
		}

		private static void RenderAsSvg(SectionModel.Shape shape, GrapeCity.ActiveReports.Document.Section.DrawCanvas page, RectangleF bounds)
		{
			// Bounds are in inches, so multiplying by DPI gives the SVG canvas size in pixels.
			var clientBounds = new RectangleF(0, 0, bounds.Width * shape.DeviceInfo.DpiX, bounds.Height * shape.DeviceInfo.DpiY);

			using (var svgG = new GcSvgGraphics(clientBounds.Width, clientBounds.Height))
			{
				svgG.Resolution = shape.DeviceInfo.DpiX;
				svgG.ApplyLicenseKey("<license-key>");
				float dpi = svgG.Resolution;
				//increase bounds to fit line into a bounds
				double bw = Math.Max(1, PointsToPixels(shape.LineWeight / 2, dpi));
				// The offset is negative, so the Inflate below shrinks the rect on every side.
				// With bw = 4 a single line gives -2; a double line gives -round(1.33) = -1.
				// Math.Round rounds half to even, so bw = 1 gives round(0.5) = 0 and no inset.
				float offset = Convert.ToSingle(-(shape.LineStyle == SectionModel.LineStyle.Double ? Math.Round(bw / 3) : Math.Round(bw / 2)));
				clientBounds.Inflate(offset, offset);
				RenderToGc(shape, svgG, clientBounds);
				using (var svgDoc = svgG.ToSvgDocument())
				{
					StringBuilder builder = new StringBuilder();
					svgDoc.Save(builder);
					// The SVG is drawn back into the original, unshrunk bounds, so the inset only
					// moves the drawing inward within the canvas.
					page.DrawSvg(bounds.Left, bounds.Top, bounds.Width, bounds.Height, builder.ToString());
				}
			}
		}

		private static void RenderAsPng(SectionModel.Shape shape, GrapeCity.ActiveReports.Document.Section.DrawCanvas page, RectangleF bounds)
		{
			int x = 0;
			int y = 0;
			var contentWidth = bounds.Width;
			// Ceiling keeps the bitmap from being a pixel short. For example, 2.01 in at 96 dpi
			// gives 192.96, which becomes 193.
			int width = (int)Math.Ceiling(contentWidth * shape.DeviceInfo.DpiX);
			var contentHeight = bounds.Height;
			int height = (int)Math.Ceiling(contentHeight * shape.DeviceInfo.DpiY);
			var clientBounds = new Rectangle(x, y, width, height);
			using (var bmp = new GcBitmap(clientBounds.Width, clientBounds.Height, false))
			{
				bmp.ApplyLicenseKey("<license-key>");
				// The bitmap is cleared to transparent so areas the shape does not cover stay
				// see-through when composited on the page.
				using (var g = bmp.CreateGraphics(Color.Transparent))
				{
					g.InterpolationMode = InterpolationMode.Cubic;
					//increase bounds to fit line into a bounds
					double bwPoints = Math.Max(1, PointsToPixels(shape.LineWeight / 2, g.Resolution));
					int offset;
					if (shape.LineStyle == SectionModel.LineStyle.Double)
					{
						// A double line insets by a third of the half-width, but by at least 1
						// pixel. For example, 4 gives round(1.33) = 1.
						offset = Math.Max(1, (int)Math.Round(bwPoints / 3));
					}
					else
					{
						// Thin lines (half-width 2 px or less) inset by the whole half-width.
						// Thicker ones inset by half of it, with a minimum of 2. For example,
						// half-width 6 gives 3 and half-width 3 gives max(2, 2) = 2.
						offset = bwPoints <= 2 ? (int)bwPoints : Math.Max(2, (int)Math.Round(bwPoints / 2));
					}
					clientBounds.Inflate(-offset, -offset);
					// The graphics object is disposed before saving, so all drawing is flushed
					// into the bitmap before it is encoded.
					RenderToGc(shape, g, clientBounds);
				}
				using (var m = new MemoryStream())
				{
					bmp.SaveAsPng(m);
					// Rewind the stream so the image is read from the start rather than from the
					// end of the written PNG.
					m.Position = 0;
					page.DrawImage(Document.Drawing.Image.FromStream(m), bounds, string.Empty, string.Empty, string.Empty);
				}
			}
		}

		/// <summary>
		/// Sets pen and fill state on the page first, because the following Draw* calls read it
		/// from the page. This route is used only when the shape has no background style.
		/// </summary>
		private static void RenderAsNativeCanvasItems(SectionModel.Shape shape, GrapeCity.ActiveReports.Document.Section.DrawCanvas page, RectangleF bounds)
		{
			page.BackColor = shape.BackColor;
			page.ForeColor = shape.LineColor;
			// The byte cast assumes LineStyle and PenStyles share numeric values for the same
			// styles.
			page.PenStyle = (PenStyles)(byte)shape.LineStyle;
			// The line weight is truncated to a whole number for the pen width.
			page.PenWidth = (short)shape.LineWeight;
			switch (shape.Style)
			{
				case SectionModel.ShapeType.Rectangle:
					if (shape.LineStyle == SectionModel.LineStyle.Double)
					{
						// Double-line rectangles use the rounded-rect double-line routine with all
						// radii zero and return before DrawRect.
						page.DrawRoundRectDoubleLine(bounds.Left, bounds.Top, bounds.Width, bounds.Height, 0, 0, 0, 0, 0.01f);
						return;
					}
					else
					{
						// Line weight is in points, so dividing by 72 gives inches to match the
						// bounds.
						var offset = shape.LineWeight / 2 / 72;//convert points to inches
						bounds.Inflate(-offset / 2, -offset / 2);//take half of a line width in mind
					}
					page.DrawRect(bounds);
					break;
				case SectionModel.ShapeType.RoundRect:
					if (shape.LineStyle == SectionModel.LineStyle.Double)
					{
						// The corner radii are passed doubled, to both the double-line and
						// single-line rounded-rect calls.
						page.DrawRoundRectDoubleLine(bounds.Left, bounds.Top, bounds.Width, bounds.Height,
							shape.RectRadiusTL * 2, shape.RectRadiusTR * 2, shape.RectRadiusBL * 2, shape.RectRadiusBR * 2, 0.01f);
					}
					else
					{
						page.DrawRoundRect(bounds.Left, bounds.Top, bounds.Width, bounds.Height,
							shape.RectRadiusTL * 2, shape.RectRadiusTR * 2, shape.RectRadiusBL * 2, shape.RectRadiusBR * 2, 0.01f);
					}
					break;
				case SectionModel.ShapeType.Ellipse:
					if (shape.LineStyle == SectionModel.LineStyle.Double)
					{
						page.DrawEllipseDoubleLine(bounds.Left, bounds.Top, bounds.Width, bounds.Height);
					}
					else
					{
						page.DrawEllipse(bounds.Left, bounds.Top, bounds.Width, bounds.Height);
					}
					break;
			}
		}

		/// <summary>
		/// Fills first and strokes second, so the outline sits on top of the fill. A LineStyle of
		/// None skips the stroke entirely. The fill brush is disposed once the shape is drawn.
		/// </summary>
		private static void RenderToGc(SectionModel.Shape shape, GcGraphics g, RectangleF rect)
		{
			// Half the line weight in pixels, kept as a fraction, is handed to the outline helpers
			// as their adjustment.
			float adjustment = ConvertPointsToPixelsWithoutRounding(shape.LineWeight / 2, g.Resolution);
			using (Brush brush = CreateFillBrush(shape))
			{
				switch (shape.Style)
				{
					case SectionModel.ShapeType.Rectangle:
						g.FillRectangle(rect, brush);
						if (shape.LineStyle != SectionModel.LineStyle.None)
							ShapeDrawingExtensions.DrawRoundRectDoubleLine(g, rect, shape.LineColor, adjustment, shape.LineStyle, new CornerRadii(), Precision);
						break;
					case SectionModel.ShapeType.RoundRect:
						// Radii are converted from inches to whole pixels, and a null radius
						// becomes 0. The same radii build the fill path and the outline, so fill
						// and border follow the same curve.
						var borderRadius = new CornerRadii()
						{
							TopLeft = InchesToPixels(shape.RectRadiusTL, g.Resolution),
							TopRight = InchesToPixels(shape.RectRadiusTR, g.Resolution),
							BottomRight = InchesToPixels(shape.RectRadiusBR, g.Resolution),
							BottomLeft = InchesToPixels(shape.RectRadiusBL, g.Resolution),
						};
						using (IPath path = ShapeDrawingExtensions.CreateRoundPath(g, rect, borderRadius, Precision))
						{
							g.FillPath(path, brush);
							if (shape.LineStyle != SectionModel.LineStyle.None)
								ShapeDrawingExtensions.DrawRoundRectDoubleLine(g, rect, shape.LineColor, adjustment, shape.LineStyle, borderRadius, Precision);
						}
						break;
					case SectionModel.ShapeType.Ellipse:
						g.FillEllipse(rect, brush);
						if (shape.LineStyle != SectionModel.LineStyle.None)
							ShapeDrawingExtensions.DrawEllipseDoubleLine(g, rect, shape.LineColor, adjustment, shape.LineStyle);
						break;
				}
			}
		}

		/// <summary>
		/// The caller owns and disposes the returned brush. Gradient points are relative (0 to 1)
		/// across the filled area. Any background style other than Pattern or Gradient, and any
		/// unlisted gradient style, falls back to a solid fill in BackColor.
		/// </summary>
		private static Brush CreateFillBrush(SectionModel.Shape shape)
		{
			switch (shape.BackgroundStyle)
			{
				case SectionModel.BackgroundStyle.Pattern:
					// The hatch lines are drawn in BackColor over a BackColor2 background.
					return new HatchBrush(GetHatchStyle(shape.BackgroundPattern))
					{
						BackColor = shape.BackColor2,
						ForeColor = shape.BackColor
					};
				case SectionModel.BackgroundStyle.Gradient:
					switch (shape.GradientStyle)
					{
						case SectionModel.GradientStyle.Horizontal:
							// No start or end point is set, so the brush's own default direction
							// applies.
							return new LinearGradientBrush(shape.BackColor, shape.BackColor2);
						case SectionModel.GradientStyle.Vertical:
							return new LinearGradientBrush(shape.BackColor, shape.BackColor2)
							{
								StartPoint = new PointF(0.5f, 0f),
								EndPoint = new PointF(0.5f, 1f)
							};
						case SectionModel.GradientStyle.DiagonalUp:
							// Runs from the bottom-left corner (0,1) to the top-right corner
							// (1,0).
							return new LinearGradientBrush(shape.BackColor, shape.BackColor2)
							{
								StartPoint = new PointF(0, 1),
								EndPoint = new PointF(1, 0)
							};
						case SectionModel.GradientStyle.DiagonalDown:
							return new LinearGradientBrush(shape.BackColor, shape.BackColor2)
							{
								StartPoint = new PointF(0, 0),
								EndPoint = new PointF(1, 1)
							};
						case SectionModel.GradientStyle.FromCenter:
							return new RadialGradientBrush(shape.BackColor, shape.BackColor2)
							{
								CenterOfStartCircle = new PointF(0.5f, 0.5f),
								CenterOfEndCircle = new PointF(0.5f, 0.5f)
							};
						case SectionModel.GradientStyle.FromCorner:
							// Same centred circles as FromCenter, but with the two colours
							// swapped.
							return new RadialGradientBrush(shape.BackColor2, shape.BackColor)
							{
								CenterOfStartCircle = new PointF(0.5f, 0.5f),
								CenterOfEndCircle = new PointF(0.5f, 0.5f)
							};
						default:
							return new SolidBrush(shape.BackColor);
					}
				default:
					return new SolidBrush(shape.BackColor);

			}
		}

		/// <summary>
		/// Maps each report hatch style to the drawing library's hatch style, and any value not
		/// listed falls back to DarkUpwardDiagonal.
		/// </summary>
		private static HatchStyle GetHatchStyle(SectionModel.HatchStyle style)
		{
			switch (style)
			{
				case SectionModel.HatchStyle.Horizontal:
					return HatchStyle.Horizontal;
				case SectionModel.HatchStyle.Vertical:
					return HatchStyle.Vertical;
				case SectionModel.HatchStyle.ForwardDiagonal:
					return HatchStyle.ForwardDiagonal;
				case SectionModel.HatchStyle.BackwardDiagonal:
					return HatchStyle.BackwardDiagonal;
				case SectionModel.HatchStyle.Cross:
					return HatchStyle.Cross;
				case SectionModel.HatchStyle.DiagonalCross:
					return HatchStyle.DiagonalCross;
				case SectionModel.HatchStyle.Percent05:
					return HatchStyle.Percent05;
				case SectionModel.HatchStyle.Percent10:
					return HatchStyle.Percent10;
				case SectionModel.HatchStyle.Percent20:
					return HatchStyle.Percent20;
				case SectionModel.HatchStyle.Percent25:
					return HatchStyle.Percent25;
				case SectionModel.HatchStyle.Percent30:
					return HatchStyle.Percent30;
				case SectionModel.HatchStyle.Percent40:
					return HatchStyle.Percent40;
				case SectionModel.HatchStyle.Percent50:
					return HatchStyle.Percent50;
				case SectionModel.HatchStyle.Percent60:
					return HatchStyle.Percent60;
				case SectionModel.HatchStyle.Percent70:
					return HatchStyle.Percent70;
				case SectionModel.HatchStyle.Percent75:
					return HatchStyle.Percent75;
				case SectionModel.HatchStyle.Percent80:
					return HatchStyle.Percent80;
				case SectionModel.HatchStyle.Percent90:
					return HatchStyle.Percent90;
				case SectionModel.HatchStyle.LightDownwardDiagonal:
					return HatchStyle.LightDownwardDiagonal;
				case SectionModel.HatchStyle.LightUpwardDiagonal:
					return HatchStyle.LightUpwardDiagonal;
				case SectionModel.HatchStyle.DarkDownwardDiagonal:
					return HatchStyle.DarkDownwardDiagonal;
				case SectionModel.HatchStyle.DarkUpwardDiagonal:
					return HatchStyle.DarkUpwardDiagonal;
				case SectionModel.HatchStyle.WideDownwardDiagonal:
					return HatchStyle.WideDownwardDiagonal;
				case SectionModel.HatchStyle.WideUpwardDiagonal:
					return HatchStyle.WideUpwardDiagonal;
				case SectionModel.HatchStyle.LightVertical:
					return HatchStyle.LightVertical;
				case SectionModel.HatchStyle.LightHorizontal:
					return HatchStyle.LightHorizontal;
				case SectionModel.HatchStyle.NarrowVertical:
					return HatchStyle.NarrowVertical;
				case SectionModel.HatchStyle.NarrowHorizontal:
					return HatchStyle.NarrowHorizontal;
				case SectionModel.HatchStyle.DarkVertical:
					return HatchStyle.DarkVertical;
				case SectionModel.HatchStyle.DarkHorizontal:
					return HatchStyle.DarkHorizontal;
				case SectionModel.HatchStyle.DashedDownwardDiagonal:
					return HatchStyle.DashedDownwardDiagonal;
				case SectionModel.HatchStyle.DashedUpwardDiagonal:
					return HatchStyle.DashedUpwardDiagonal;
				case SectionModel.HatchStyle.DashedHorizontal:
					return HatchStyle.DashedHorizontal;
				case SectionModel.HatchStyle.DashedVertical:
					return HatchStyle.DashedVertical;
				case SectionModel.HatchStyle.SmallConfetti:
					return HatchStyle.SmallConfetti;
				case SectionModel.HatchStyle.LargeConfetti:
					return HatchStyle.LargeConfetti;
				case SectionModel.HatchStyle.ZigZag:
					return HatchStyle.ZigZag;
				case SectionModel.HatchStyle.Wave:
					return HatchStyle.Wave;
				case SectionModel.HatchStyle.DiagonalBrick:
					return HatchStyle.DiagonalBrick;
				case SectionModel.HatchStyle.HorizontalBrick:
					return HatchStyle.HorizontalBrick;
				case SectionModel.HatchStyle.Weave:
					return HatchStyle.Weave;
				case SectionModel.HatchStyle.Plaid:
					return HatchStyle.Plaid;
				case SectionModel.HatchStyle.Divot:
					return HatchStyle.Divot;
				case SectionModel.HatchStyle.DottedGrid:
					return HatchStyle.DottedGrid;
				case SectionModel.HatchStyle.DottedDiamond:
					return HatchStyle.DottedDiamond;
				case SectionModel.HatchStyle.Shingle:
					return HatchStyle.Shingle;
				case SectionModel.HatchStyle.Trellis:
					return HatchStyle.Trellis;
				case SectionModel.HatchStyle.Sphere:
					return HatchStyle.Sphere;
				case SectionModel.HatchStyle.SmallGrid:
					return HatchStyle.SmallGrid;
				case SectionModel.HatchStyle.SmallCheckerBoard:
					return HatchStyle.SmallCheckerBoard;
				case SectionModel.HatchStyle.LargeCheckerBoard:
					return HatchStyle.LargeCheckerBoard;
				case SectionModel.HatchStyle.OutlinedDiamond:
					return HatchStyle.DiagonalCross;
				case SectionModel.HatchStyle.SolidDiamond:
					return HatchStyle.SolidDiamond;
				default:
					return HatchStyle.DarkUpwardDiagonal;
			}
		}

		/// <summary>
		/// Null becomes 0, and the (int) cast truncates toward zero. For example, 0.25 in at 96 dpi
		/// gives 24, and 0.26 in gives 24.96, which becomes 24.
		/// </summary>
		private static int InchesToPixels(float? inchs, float dpi)
		{
			return (int)(inchs.GetValueOrDefault() * dpi);
		}

		/// <summary>
		/// Points are 1/72 inch, so 3 pt at 96 dpi gives 3 / 72 * 96 = 4. A null input gives 0, and
		/// fractions are truncated.
		/// </summary>
		private static int PointsToPixels(float? points, float dpi)
		{
			return (int)(points.GetValueOrDefault() / PointsPerInch * dpi);
		}

		/// <summary>
		/// Converts points to pixels without rounding to full value.
		/// </summary>
		/// <param name="points">Value to convert.</param>
		/// <param name="dpi">Dpi.</param>
		/// <returns>Value in pixels.</returns>
		private static float ConvertPointsToPixelsWithoutRounding(float points, float dpi)
		{
			// Same formula as PointsToPixels but keeps the fraction. For example, 1 pt at 96 dpi
			// gives 1.333 rather than 1.
			return points / PointsPerInch * dpi;
		}
	}
}
