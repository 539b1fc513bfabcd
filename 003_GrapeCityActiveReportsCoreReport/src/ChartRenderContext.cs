/*
 * Maps chart coordinates onto a canvas through one current matrix and a uniform scale, both set by
 * setViewportSize. startGroup and endGroup must come in pairs: each saves and restores both the
 * matrix, on the groups stack, and the canvas state, which holds the clip. Every draw call opens
 * its own group, applies its optional transform and clip, then paints. Paths are filled and
 * stroked from the current fill and stroke properties. Text anchors go through the matrix, while
 * font sizes are multiplied by the scale.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using GrapeCity.ActiveReports.Drawing;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;
using FontStyle = GrapeCity.DataVisualization.Chart.FontStyle;
using LineCap = GrapeCity.DataVisualization.Options.LineCap;
using LineJoin = GrapeCity.DataVisualization.Options.LineJoin;
using GdiMatrix = System.Drawing.Drawing2D.Matrix;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Draws a chart onto a canvas: the chart's coordinates (its viewport, in pixels) are mapped onto the
    /// bounds it has on the canvas; shapes are filled with the current fill and stroked with the current
    /// stroke, texts drawn and measured in the current font. Groups nest transforms and clips.
    /// </summary>
    internal class ChartRenderContext : IRenderer2
    {
        /// <summary>
        /// Ten points in pixels: 10 * 96 / 72, about 13.33.
        /// </summary>
        private const float DefaultFontSize = 10f * 96f / 72f;
        private readonly IDrawingCanvas canvas;
        private readonly ITextMetricsProvider metricsProvider;
        private readonly RectangleF bounds;
        /// <summary>
        /// One saved matrix per open group, so endGroup can restore the matrix that was current
        /// before startGroup.
        /// </summary>
        private readonly Stack<GdiMatrix> groups = new Stack<GdiMatrix>();
        /// <summary>
        /// Maps chart units to canvas units; it stays the identity until setViewportSize runs.
        /// </summary>
        private GdiMatrix transform = new GdiMatrix();
        /// <summary>
        /// The chart-to-canvas factor that is applied to stroke widths and font sizes, which the
        /// matrix does not reach.
        /// </summary>
        private float scale = 1f;

        public ChartRenderContext(IDrawingCanvas canvas, ITextMetricsProvider metricsProvider, RectangleF bounds)
        {
            this.canvas = canvas;
            this.metricsProvider = metricsProvider;
            this.bounds = bounds;
        }

        public double? fillOpacity { get; set; }
        public IColor Fill { get; set; }
        public double? strokeOpacity { get; set; }
        public IColor stroke { get; set; }
        public double? strokeWidth { get; set; }
        public string strokeDasharray { get; set; }
        public bool? scalingStroke { get; set; }
        public string fontSize { get; set; }
        public string fontFamily { get; set; }
        public string fontWeight { get; set; }
        public FontStyle? fontStyle { get; set; }
        public double? textOpacity { get; set; }
        public string textFill { get; set; }
        public bool? textOverline { get; set; }
        public bool? textLineThrough { get; set; }
        public bool? textUnderline { get; set; }
        public TextWritingMode? textWritingMode { get; set; }

        public void beginRender()
        {
            // Drops any groups left open by an earlier render; the canvas state pushed here is
            // popped by endRender.
            groups.Clear();
            canvas.PushState();
        }

        public void endRender()
        {
            canvas.PopState();
        }

        /// <summary>
        /// The chart's viewport fills the bounds: one chart unit is bounds.Width / width canvas units.
        /// </summary>
        public void setViewportSize(double width, double height)
        {
            // The height is not used, so the scale is uniform. For bounds 300 wide and a viewport
            // 600 wide, the scale is 0.5. A width of zero or less keeps a scale of 1.
            scale = width > 0 ? (float)(bounds.Width / width) : 1f;
            // Replaces any matrix built up so far; chart point (x, y) lands on canvas point
            // (bounds.X + x * scale, bounds.Y + y * scale).
            transform = new GdiMatrix(scale, 0, 0, scale, bounds.X, bounds.Y);
        }

        public void startGroup(string className = null, IRegion clipping = null, IMatrix transform = null)
        {
            // The saved copy must be a clone, because Apply multiplies the current matrix in place
            // and would otherwise change the saved one too.
            groups.Push(this.transform.Clone());
            canvas.PushState();
            // The matrix is applied before clipping, so the clip rectangle is mapped through the
            // group's own transform as well.
            Apply(transform);
            Clip(clipping);
        }

        public void endGroup()
        {
            // Popping the canvas state undoes this group's clip; the matrix is restored separately
            // from the stack.
            canvas.PopState();
            transform = groups.Pop();
        }

        public ISize measureString(string text)
        {
            // Measured with a font at unit scale 1, so the size comes back in chart units. The 1x1
            // bitmap only serves to obtain a Graphics to measure with.
            using (var font = CreateFont(1f))
            using (var image = new Bitmap(1, 1))
            using (var graphics = Graphics.FromImage(image))
            {
                // GenericTypographic leaves out the padding GDI+ adds by default. Null text
                // measures as the empty string.
                var size = graphics.MeasureString(text ?? string.Empty, font, PointF.Empty, StringFormat.GenericTypographic);
                return new RegionSize(size.Width, size.Height);
            }
        }

        public void drawString(string text, double x, double y, IRegion clipping = null, IMatrix transform = null)
        {
            Draw(clipping, transform, () =>
            {
                // Only the anchor point goes through the matrix; the glyphs are scaled by the
                // scale alone, so a rotating group transform moves where text starts but does not
                // turn it.
                var points = new[] { new PointF((float)x, (float)y) };
                this.transform.TransformPoints(points);
                using (var font = CreateFont(scale))
                {
                    // Without a textFill the text is drawn black.
                    canvas.DrawString(text, font, ToColor(textFill, textOpacity, Color.Black), points[0]);
                }
            });
        }

        public void drawPath(IPath path, PathFillType fillType, LineCap lineCap, LineJoin lineJoin, IRegion clipping = null, IMatrix transform = null)
        {
            var shape = new GraphicsPath();
            // Tracks the pen position, because line and curve commands only carry their end point.
            var current = PointF.Empty;
            foreach (var command in path.commands)
            {
                switch (command)
                {
                    case IMoveCommand move:
                        // A move starts a new figure and adds no point; the next segment begins
                        // from it.
                        shape.StartFigure();
                        current = new PointF((float)move.X, (float)move.Y);
                        break;
                    case ILineCommand line:
                        current = AddLine(shape, current, new PointF((float)line.X, (float)line.Y));
                        break;
                    case ICurveCommand curve:
                        var end = new PointF((float)curve.X, (float)curve.Y);
                        shape.AddBezier(current, new PointF((float)curve.ControlPoint1X, (float)curve.ControlPoint1Y), new PointF((float)curve.ControlPoint2X, (float)curve.ControlPoint2Y), end);
                        current = end;
                        break;
                    case IQuadraticCommand quadratic:
                        // A quadratic curve is the cubic one whose control points lie 2/3 of the way to its control point.
                        var control = new PointF((float)quadratic.ControlPointX, (float)quadratic.ControlPointY);
                        var to = new PointF((float)quadratic.X, (float)quadratic.Y);
                        // With current (0,0), control (3,3) and end (6,0), the cubic control
                        // points are (2,2) and (4,2).
                        shape.AddBezier(current, Lerp(current, control, 2f / 3f), Lerp(to, control, 2f / 3f), to);
                        current = to;
                        break;
                    case IArcCommand arc:
                        // The arc angles come in radians, and GDI+ wants degrees, for example PI /
                        // 2 becomes 90.
                        var start = (float)(arc.startAngle * 180 / Math.PI);
                        var sweep = (float)(arc.sweepAngle * 180 / Math.PI);
                        // The ellipse's bounding box is derived from its center and radii; a
                        // non-zero counterclockwise flag negates the sweep, because GDI+ sweeps
                        // clockwise for positive angles.
                        shape.AddArc((float)(arc.CenterX - arc.RadiusX), (float)(arc.CenterY - arc.RadiusY), (float)(2 * arc.RadiusX), (float)(2 * arc.RadiusY), start, arc.counterclockwise != 0 ? -sweep : sweep);
                        // Takes the arc's end point as the new pen position, so the next line
                        // continues from there.
                        current = shape.GetLastPoint();
                        break;
                    case IArcToCommand arcTo:
                        // An arcTo command is drawn as a straight line to its end point.
                        current = AddLine(shape, current, new PointF((float)arcTo.X, (float)arcTo.Y));
                        break;
                    default:
                        // Any other command closes the current figure.
                        shape.CloseFigure();
                        break;
                }
            }
            // Paint runs inside the group, so the path is mapped with the matrix that includes
            // this call's transform.
            Draw(clipping, transform, () => Paint(shape));
        }

        public void drawRect(double left, double top, double width, double height, IRegion clipping = null, IMatrix transform = null)
        {
            var shape = new GraphicsPath();
            shape.AddRectangle(new RectangleF((float)left, (float)top, (float)width, (float)height));
            Draw(clipping, transform, () => Paint(shape));
        }

        public void drawLine(double x1, double y1, double x2, double y2, IRegion clipping = null, IMatrix transform = null)
        {
            var shape = new GraphicsPath();
            shape.AddLine((float)x1, (float)y1, (float)x2, (float)y2);
            Draw(clipping, transform, () => Paint(shape));
        }

        public void drawLines(List<double> xs, List<double> ys, IRegion clipping = null, IMatrix transform = null)
        {
            var shape = new GraphicsPath();
            // Points uses the shorter of the two lists, so unmatched coordinates are dropped.
            shape.AddLines(Points(xs, ys));
            Draw(clipping, transform, () => Paint(shape));
        }

        public void drawPolygon(List<double> xs, List<double> ys, IRegion clipping = null, IMatrix transform = null)
        {
            var shape = new GraphicsPath();
            shape.AddPolygon(Points(xs, ys));
            Draw(clipping, transform, () => Paint(shape));
        }

        public void drawEllipse(double centerX, double centerY, double radiusX, double radiusY, IRegion clipping = null, IMatrix transform = null)
        {
            var shape = new GraphicsPath();
            shape.AddEllipse((float)(centerX - radiusX), (float)(centerY - radiusY), (float)(2 * radiusX), (float)(2 * radiusY));
            Draw(clipping, transform, () => Paint(shape));
        }

        /// <summary>
        /// Draws an image whose source is a file on this machine; other sources draw nothing.
        /// </summary>
        public void drawImage(IImageInfo image, double left, double top, double width, double height, IRegion clipping = null, IMatrix transform = null)
        {
            // Returns before any group is opened, so nothing on the canvas changes for a missing
            // or non-file source.
            if (image?.Source == null || !File.Exists(image.Source))
                return;
            Draw(clipping, transform, () =>
            {
                var corners = new[] { new PointF((float)left, (float)top), new PointF((float)(left + width), (float)(top + height)) };
                // The image is placed in the axis-aligned box between the two mapped corners.
                this.transform.TransformPoints(corners);
                // The file is loaded again for each draw and disposed as soon as it has been
                // drawn.
                using (var picture = Image.FromFile(image.Source))
                {
                    canvas.DrawImage(picture, RectangleF.FromLTRB(corners[0].X, corners[0].Y, corners[1].X, corners[1].Y));
                }
            });
        }

        private void Draw(IRegion clipping, IMatrix transform, Action draw)
        {
            // Wrapping each call in its own group means its clip and transform are undone
            // afterwards and never leak into the next call.
            startGroup(null, clipping, transform);
            draw();
            endGroup();
        }

        private void Apply(IMatrix matrix)
        {
            var v = matrix?.values;
            // Anything other than six values is ignored and leaves the matrix unchanged.
            if (v != null && v.Count == 6)
                transform.Multiply(new GdiMatrix((float)v[0], (float)v[1], (float)v[2], (float)v[3], (float)v[4], (float)v[5]), MatrixOrder.Prepend);
        }

        /// <summary>
        /// Clips to a rectangle region (other regions clip to their bounds when they are rectangles, else not at all).
        /// </summary>
        private void Clip(IRegion clipping)
        {
            if (clipping is IRectRegion rect)
            {
                var corners = new[] { new PointF((float)rect.Left, (float)rect.Top), new PointF((float)(rect.Left + rect.width), (float)(rect.Top + rect.height)) };
                transform.TransformPoints(corners);
                // Min and max put the corners back in order when the matrix flips an axis. The
                // rectangle is intersected with the canvas's current clip, which the pending
                // PopState restores.
                canvas.IntersectClip(RectangleF.FromLTRB(Math.Min(corners[0].X, corners[1].X), Math.Min(corners[0].Y, corners[1].Y), Math.Max(corners[0].X, corners[1].X), Math.Max(corners[0].Y, corners[1].Y)));
            }
        }

        /// <summary>
        /// Fills the shape with the current fill, then strokes it with the current stroke.
        /// </summary>
        private void Paint(GraphicsPath shape)
        {
            // Maps the path in place into canvas coordinates; each path is built fresh per call,
            // so nothing else sees the change.
            shape.Transform(transform);
            if (Fill != null)
                canvas.FillPath(ToColor(Fill, fillOpacity), shape);
            // Width is in chart units and defaults to 1; at scale 0.5 a width of 2 strokes 1
            // canvas unit wide. A width of zero or less draws no stroke.
            var width = strokeWidth ?? 1;
            if (stroke != null && width > 0)
                canvas.DrawPath(ToColor(stroke, strokeOpacity), (float)width * scale, DashPattern(), shape);
        }

        private float[] DashPattern()
        {
            if (string.IsNullOrWhiteSpace(strokeDasharray))
                return null;
            // Entries may be separated by spaces or commas; "5, 3" gives [5, 3]. Entries that are
            // not numbers or not positive are dropped, so "0 4" gives [4], and a list left empty
            // means a solid line.
            var parts = strokeDasharray.Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);
            var pattern = new List<float>();
            foreach (var part in parts)
                if (float.TryParse(part, NumberStyles.Float, CultureInfo.InvariantCulture, out var length) && length > 0)
                    pattern.Add(length);
            return pattern.Count > 0 ? pattern.ToArray() : null;
        }

        private Font CreateFont(float unitScale)
        {
            var style = System.Drawing.FontStyle.Regular;
            // Bold for "bold", "bolder" or a numeric weight of 600 or more; "normal", "lighter" or
            // "400" stay regular.
            if (fontWeight != null && (fontWeight.Equals("bold", StringComparison.OrdinalIgnoreCase) || fontWeight.Equals("bolder", StringComparison.OrdinalIgnoreCase)
                || (int.TryParse(fontWeight, out var weight) && weight >= 600)))
                style |= System.Drawing.FontStyle.Bold;
            // Any fontStyle other than Normal is drawn italic.
            if (fontStyle.HasValue && fontStyle.Value != FontStyle.Normal)
                style |= System.Drawing.FontStyle.Italic;
            if (textUnderline == true)
                style |= System.Drawing.FontStyle.Underline;
            if (textLineThrough == true)
                style |= System.Drawing.FontStyle.Strikeout;
            // A unitScale of 1 gives chart-unit fonts for measuring, while the current scale gives
            // canvas-unit fonts for drawing: 12px at scale 0.5 becomes a 6-pixel font.
            return new Font(string.IsNullOrEmpty(fontFamily) ? FontDefaults.DefaultFontFamily() : fontFamily, FontSizeInPixels() * unitScale, style, GraphicsUnit.Pixel);
        }

        /// <summary>
        /// The font size in chart pixels: "12px", "10pt" (a point is 96/72 pixels) or a plain number of pixels.
        /// </summary>
        private float FontSizeInPixels()
        {
            if (string.IsNullOrWhiteSpace(fontSize))
                return DefaultFontSize;
            var text = fontSize.Trim();
            // The suffix is cut off before parsing: "10pt" gives 10 * 96 / 72, about 13.33; "12px"
            // and "12" both give 12. A text that still fails to parse, such as "1em", gives the
            // default.
            var points = text.EndsWith("pt", StringComparison.OrdinalIgnoreCase);
            if (points || text.EndsWith("px", StringComparison.OrdinalIgnoreCase))
                text = text.Substring(0, text.Length - 2);
            if (!float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var size))
                return DefaultFontSize;
            return points ? size * 96f / 72f : size;
        }

        private static Color ToColor(IColor color, double? opacity)
        {
            // Only solid colors carry a CSS text; any other IColor falls back to Transparent
            // before the opacity is applied.
            return ToColor((color as ISolidColor)?.color, opacity, Color.Transparent);
        }

        /// <summary>
        /// A CSS color: "#rgb", "#rrggbb", a color name, or "rgb(r,g,b)"/"rgba(r,g,b,a)"; the opacity multiplies its alpha.
        /// </summary>
        private static Color ToColor(string css, double? opacity, Color fallback)
        {
            var color = fallback;
            if (!string.IsNullOrWhiteSpace(css))
            {
                // Accepts unsigned decimal numbers only, with no percentages. The optional fourth
                // group is an alpha in the 0–1 range.
                var match = Regex.Match(css, @"^\s*rgba?\(\s*([\d.]+)\s*,\s*([\d.]+)\s*,\s*([\d.]+)\s*(?:,\s*([\d.]+)\s*)?\)\s*$");
                if (match.Success)
                {
                    var alpha = match.Groups[4].Success ? double.Parse(match.Groups[4].Value, CultureInfo.InvariantCulture) : 1;
                    // rgba(255,0,0,0.5) gives an alpha of Math.Round(127.5) = 128, since rounding
                    // goes to the even neighbour.
                    color = Color.FromArgb((int)Math.Round(alpha * 255), Channel(match.Groups[1].Value), Channel(match.Groups[2].Value), Channel(match.Groups[3].Value));
                }
                else if (!css.Trim().Equals("transparent", StringComparison.OrdinalIgnoreCase))
                {
                    color = ColorTranslator.FromHtml(css.Trim());
                }
                else
                {
                    color = Color.Transparent;
                }
            }
            // The opacity is clamped to 0–1 and multiplies the existing alpha: an alpha of 128
            // with opacity 0.5 becomes 64.
            return opacity.HasValue ? Color.FromArgb((int)Math.Round(color.A * Math.Max(0, Math.Min(1, opacity.Value))), color) : color;
        }

        private static int Channel(string value)
        {
            // Channels are rounded and then clamped: "12.6" gives 13 and "300" gives 255.
            return (int)Math.Max(0, Math.Min(255, Math.Round(double.Parse(value, CultureInfo.InvariantCulture))));
        }

        private static PointF AddLine(GraphicsPath shape, PointF from, PointF to)
        {
            shape.AddLine(from, to);
            // Returns the end point so the caller can keep its pen position current.
            return to;
        }

        private static PointF Lerp(PointF from, PointF to, float amount)
        {
            // An amount of 0 returns from and an amount of 1 returns to; in between, the point
            // lies proportionally along the segment.
            return new PointF(from.X + (to.X - from.X) * amount, from.Y + (to.Y - from.Y) * amount);
        }

        private static PointF[] Points(List<double> xs, List<double> ys)
        {
            var points = new PointF[Math.Min(xs.Count, ys.Count)];
            for (int i = 0; i < points.Length; i++)
                points[i] = new PointF((float)xs[i], (float)ys[i]);
            return points;
        }
    }
}
