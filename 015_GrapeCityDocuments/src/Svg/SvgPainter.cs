/*
 * Paint fits the document's view box into a target rectangle and walks the element tree.
 * PaintChildren carries down the combined matrix and a dictionary of inherited style values,
 * descending into g and svg and handing every other element to Shape. Shape and PathData build a
 * GraphicsPath from the geometry, and PaintShape sets the graphics transform, then fills and
 * strokes with brushes that Paint resolves. An id table built once per call lets url references
 * reach gradients anywhere in the tree. The caller's transform is restored afterwards, even on
 * error.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Numerics;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using GrapeCity.Documents.Drawing;
using Brush = GrapeCity.Documents.Drawing.Brush;
using SolidBrush = GrapeCity.Documents.Drawing.SolidBrush;
using LinearGradientBrush = GrapeCity.Documents.Drawing.LinearGradientBrush;

namespace GrapeCity.Documents.Svg
{
	/// <summary>
	/// Paints an SVG document onto a GcGraphics: svg, g, path, rect, circle, ellipse, line,
	/// polyline and polygon elements, with transforms and the fill, stroke, stroke-width,
	/// fill-rule and opacity properties (as attributes or in style), solid colours and
	/// two-stop gradients. Text, images, filters, markers and clipping are not painted.
	/// </summary>
	internal sealed class SvgPainter
	{
		private readonly GcGraphics graphics;
		private readonly Dictionary<string, XElement> ids;

		private SvgPainter(GcGraphics graphics, XElement root)
		{
			this.graphics = graphics;
			// Grouping keeps the first element in document order for a repeated id, where
			// ToDictionary alone would throw. The search includes the root and every descendant,
			// so gradients inside defs are found.
			ids = root.DescendantsAndSelf().Where(e => e.Attribute("id") != null).GroupBy(e => (string)e.Attribute("id")).ToDictionary(g => g.Key, g => g.First());
		}

		/// <summary>Paints the document's drawing fitted into rect.</summary>
		internal static void Paint(GcGraphics graphics, GcSvgDocument document, RectangleF rect)
		{
			var saved = graphics.Transform;
			var root = document.RootSvg.Element;
			var size = document.Measure(PointF.Empty, 96f);
			// With no view box, the drawing's measured size at 96 dpi, where one plain unit is one
			// pixel, serves as one at the origin.
			var viewBox = document.RootSvg.ViewBox ?? new SvgViewBox(0, 0, size.Width, size.Height);
			// A zero or negative view box size leaves that axis at scale 1.
			float sx = viewBox.Width > 0 ? rect.Width / viewBox.Width : 1, sy = viewBox.Height > 0 ? rect.Height / viewBox.Height : 1;
			float dx = 0, dy = 0;
			// Without preserveAspectRatio="none" the drawing keeps its proportions, centred.
			if (document.RootSvg.PreserveAspectRatio == null)
			{
				// A view box of 0 0 100 50 in a 200 by 200 rect gives sx 2 and sy 4. The smaller,
				// 2, is used for both axes, and the spare height of 100 is split, so dy is 50 and
				// dx is 0. This branch runs only when PreserveAspectRatio is null.
				float s = Math.Min(sx, sy);
				dx = (rect.Width - viewBox.Width * s) / 2;
				dy = (rect.Height - viewBox.Height * s) / 2;
				sx = sy = s;
			}
			// Row vectors make the leftmost factor apply first: shift the view box corner to 0,0,
			// then scale, then move into rect. In the example, the point 100,50 becomes 200,100
			// and then, for a rect at 0,0, becomes 200,150.
			var fit = Matrix3x2.CreateTranslation(-viewBox.MinX, -viewBox.MinY) * Matrix3x2.CreateScale(sx, sy) * Matrix3x2.CreateTranslation(rect.X + dx, rect.Y + dy);
			try
			{
				// The caller's transform applies after the fit. The walk starts from the root's
				// children with an empty inherited style.
				new SvgPainter(graphics, root).PaintChildren(root, fit * saved, new Dictionary<string, string>());
			}
			finally
			{
				// PaintShape overwrites graphics.Transform for every shape, so the saved transform
				// is put back here even when painting throws.
				graphics.Transform = saved;
			}
		}

		/// <summary>
		/// These values pass from an element to its descendants. Opacity is read alongside them but
		/// folded into groups' children separately.
		/// </summary>
		private static readonly string[] Inherited = { "fill", "stroke", "stroke-width", "fill-rule", "fill-opacity", "stroke-opacity" };

		private void PaintChildren(XElement parent, Matrix3x2 matrix, Dictionary<string, string> inherited)
		{
			foreach (var element in parent.Elements())
			{
				// Each element gets its own copy, so what it sets never leaks to its siblings.
				var style = new Dictionary<string, string>(inherited);
				foreach (var name in Inherited.Concat(new[] { "opacity" }))
					if (element.Attribute(name) != null)
						style[name] = (string)element.Attribute(name);
				// Style declarations are applied after the attributes and so override them;
				// fill:red; stroke-width: 2 sets both. Any property found here, whether read or
				// not, also passes to children.
				foreach (Match m in Regex.Matches((string)element.Attribute("style") ?? "", @"([\w-]+)\s*:\s*([^;]+)"))
					style[m.Groups[1].Value] = m.Groups[2].Value.Trim();
				// The element's own transform applies before the inherited matrix, so coordinates
				// pass through each ancestor's transform in turn, up to the fit.
				var own = ParseTransform((string)element.Attribute("transform")) * matrix;
				switch (element.Name.LocalName)
				{
					case "g":
					case "svg":
						// Opacity is not inherited as such; a group's share is folded into its children's.
						var childStyle = new Dictionary<string, string>(style);
						childStyle.Remove("opacity");
						// A group with opacity 0.5 and no fill-opacity gives its children
						// fill-opacity and stroke-opacity of 0.5, and a nested 0.5 group makes
						// 0.25. The invariant culture lets Number read the product back.
						float groupOpacity = Number(style, "opacity", 1);
						if (groupOpacity < 1)
							foreach (var key in new[] { "fill-opacity", "stroke-opacity" })
								childStyle[key] = (Number(style, key, 1) * groupOpacity).ToString(CultureInfo.InvariantCulture);
						// A nested svg is shifted by its x and y, which default to 0, before its
						// own transform.
						var offset = element.Name.LocalName == "svg" ? Matrix3x2.CreateTranslation(Attr(element, "x"), Attr(element, "y")) : Matrix3x2.Identity;
						PaintChildren(element, offset * own, childStyle);
						break;
					default:
						// Shape returns null for elements it does not draw, such as defs,
						// gradients or text, so their content is skipped.
						var path = Shape(element);
						if (path != null)
							PaintShape(path, style, own);
						break;
				}
			}
		}

		private void PaintShape(GraphicsPath path, Dictionary<string, string> style, Matrix3x2 matrix)
		{
			// The full matrix goes onto the graphics, so path coordinates and the stroke width
			// stay in the element's user units.
			graphics.Transform = matrix;
			float opacity = Number(style, "opacity", 1);
			// Only evenodd selects alternate filling; a missing or other value gives nonzero
			// winding.
			path.FillMode = style.TryGetValue("fill-rule", out var rule) && rule == "evenodd" ? FillMode.Alternate : FillMode.Winding;
			// A missing fill means black. Its alpha is scaled by fill-opacity times opacity, so
			// 0.5 and 0.5 give a quarter.
			var fill = Paint(style.TryGetValue("fill", out var f) ? f : "black", Number(style, "fill-opacity", 1) * opacity);
			if (fill != null)
				graphics.FillPath(path, fill);
			// A stroke is drawn only when it resolves to a solid colour, so gradient strokes and
			// none draw nothing. The width defaults to 1.
			if (style.TryGetValue("stroke", out var s) && Paint(s, Number(style, "stroke-opacity", 1) * opacity) is SolidBrush stroke)
				graphics.DrawPath(path, Color.FromArgb((int)stroke.Color), Number(style, "stroke-width", 1), DashStyle.Solid);
		}

		/// <summary>The brush a paint value names, or null for none or what is not painted here.</summary>
		private Brush Paint(string value, float opacity)
		{
			value = value.Trim();
			if (value == "none" || value == "transparent")
				return null;
			// An unknown id leaves the area unpainted.
			var reference = Regex.Match(value, @"url\(\s*#([^)\s]+)\s*\)");
			if (reference.Success)
			{
				if (!ids.TryGetValue(reference.Groups[1].Value, out var gradient))
					return null;
				// Only the first and last stops are used, and a gradient without stops paints
				// nothing.
				var stops = gradient.Elements().Where(e => e.Name.LocalName == "stop").ToList();
				if (stops.Count == 0)
					return null;
				Color StopColor(XElement stop)
				{
					var color = ParseColor((string)stop.Attribute("stop-color") ?? "black");
					// Alpha is the colour's alpha times stop-opacity times opacity, truncated, so
					// an opaque stop with stop-opacity 0.5 gets 127.
					return Color.FromArgb((int)(color.A * Attr(stop, "stop-opacity", 1) * opacity), color);
				}
				var start = StopColor(stops[0]);
				var end = StopColor(stops[stops.Count - 1]);
				// A missing x2 defaults to 1 and the other coordinates to 0; a percentage such as
				// 50% reads as 0.5 through Attr.
				if (gradient.Name.LocalName == "linearGradient")
					return new LinearGradientBrush(start, end)
					{
						StartPoint = new PointF(Attr(gradient, "x1"), Attr(gradient, "y1")),
						EndPoint = new PointF(Attr(gradient, "x2", 1), Attr(gradient, "y2"))
					};
				// The focal point falls back to the centre, and the centre to 0.5, 0.5.
				if (gradient.Name.LocalName == "radialGradient")
					return new RadialGradientBrush(start, end)
					{
						CenterOfStartCircle = new PointF(Attr(gradient, "fx", Attr(gradient, "cx", 0.5f)), Attr(gradient, "fy", Attr(gradient, "cy", 0.5f))),
						CenterOfEndCircle = new PointF(Attr(gradient, "cx", 0.5f), Attr(gradient, "cy", 0.5f))
					};
				// Any other referenced element, such as a pattern, paints nothing.
				return null;
			}
			var c = ParseColor(value);
			// Opacity is clamped to 0..1 before scaling alpha, so red at 0.5 gets alpha 127.
			return new SolidBrush(Color.FromArgb((int)(c.A * Math.Max(0, Math.Min(1, opacity))), c));
		}

		private static Color ParseColor(string value)
		{
			var rgb = Regex.Match(value, @"rgb\(\s*(\d+)\s*,\s*(\d+)\s*,\s*(\d+)\s*\)");
			if (rgb.Success)
				return Color.FromArgb(int.Parse(rgb.Groups[1].Value), int.Parse(rgb.Groups[2].Value), int.Parse(rgb.Groups[3].Value));
			if (Regex.IsMatch(value, "^#[0-9a-fA-F]{3}$"))
				value = "#" + string.Concat(value.Skip(1).Select(ch => new string(ch, 2)));
			try
			{
				return ColorTranslator.FromHtml(value);
			}
			catch (Exception)
			{
				// Any value FromHtml rejects paints black.
				return Color.Black;
			}
		}

		/// <summary>The outline of a basic shape or path element, or null for other elements.</summary>
		private static GraphicsPath Shape(XElement e)
		{
			var path = new GraphicsPath();
			switch (e.Name.LocalName)
			{
				case "rect":
					path.AddRectangle(new RectangleF(Attr(e, "x"), Attr(e, "y"), Attr(e, "width"), Attr(e, "height")));
					return path;
				case "circle":
					float r = Attr(e, "r");
					// A circle becomes the ellipse in its bounding square; cx 10, cy 10, r 5 gives
					// the square at 5,5 with side 10.
					path.AddEllipse(new RectangleF(Attr(e, "cx") - r, Attr(e, "cy") - r, 2 * r, 2 * r));
					return path;
				case "ellipse":
					float rx = Attr(e, "rx"), ry = Attr(e, "ry");
					path.AddEllipse(new RectangleF(Attr(e, "cx") - rx, Attr(e, "cy") - ry, 2 * rx, 2 * ry));
					return path;
				case "line":
					path.BeginFigure(new PointF(Attr(e, "x1"), Attr(e, "y1")));
					path.AddLine(new PointF(Attr(e, "x2"), Attr(e, "y2")));
					path.EndFigure(FigureEnd.Open);
					return path;
				case "polyline":
				case "polygon":
					var n = Numbers((string)e.Attribute("points"));
					// Fewer than four numbers cannot make two points. An odd trailing number is
					// ignored by the loop.
					if (n.Count < 4)
						return null;
					path.BeginFigure(new PointF(n[0], n[1]));
					for (int k = 2; k + 1 < n.Count; k += 2)
						path.AddLine(new PointF(n[k], n[k + 1]));
					path.EndFigure(e.Name.LocalName == "polygon" ? FigureEnd.Closed : FigureEnd.Open);
					return path;
				case "path":
					return PathData((string)e.Attribute("d") ?? "");
				default:
					return null;
			}
		}

		/// <summary>
		/// Path data of M, L, H, V, C, S, Q, T and Z commands, absolute or relative; arcs are
		/// taken as straight lines to their end points.
		/// </summary>
		private static GraphicsPath PathData(string data)
		{
			var path = new GraphicsPath();
			// The number pattern splits runs such as 10-5 into 10 and -5, and .5.5 into .5 and .5.
			var tokens = Regex.Matches(data, @"[MmLlHhVvCcSsQqTtAaZz]|[-+]?(\d+\.?\d*|\.\d+)([eE][-+]?\d+)?").Cast<Match>().Select(m => m.Value).ToList();
			int i = 0;
			char command = 'M';
			PointF current = PointF.Empty, start = PointF.Empty, control = PointF.Empty;
			bool open = false;
			// Data that ends inside a pair makes Next index past the list and throw. A letter
			// where a number belongs fails to parse.
			float Next() => float.Parse(tokens[i++], CultureInfo.InvariantCulture);
			void End(FigureEnd end)
			{
				if (open)
					path.EndFigure(end);
				open = false;
			}
			while (i < tokens.Count)
			{
				// A number where a command is expected repeats the last command.
				if (char.IsLetter(tokens[i][0]))
					command = tokens[i++][0];
				bool relative = char.IsLower(command);
				// P reads current when it is called. current changes only after all of a segment's
				// points are read, so every relative point of one curve shares the same base.
				PointF P(float x, float y) => relative ? new PointF(current.X + x, current.Y + y) : new PointF(x, y);
				switch (char.ToUpperInvariant(command))
				{
					case 'Z':
						End(FigureEnd.Closed);
						current = start;
						continue;
					case 'M':
						End(FigureEnd.Open);
						current = start = control = P(Next(), Next());
						path.BeginFigure(current);
						open = true;
						// Pairs after a moveto are lines.
						command = relative ? 'l' : 'L';
						continue;
					case 'L':
						current = control = P(Next(), Next());
						break;
					case 'H':
						current = control = new PointF(relative ? current.X + Next() : Next(), current.Y);
						break;
					case 'V':
						current = control = new PointF(current.X, relative ? current.Y + Next() : Next());
						break;
					case 'Q':
					case 'T':
						// S and T reflect the previous control point through current. M, L, H, V
						// and A set control to their end point, so after them the reflection is
						// current itself.
						var q = char.ToUpperInvariant(command) == 'Q' ? P(Next(), Next()) : new PointF(2 * current.X - control.X, 2 * current.Y - control.Y);
						var qEnd = P(Next(), Next());
						// If no figure is open, this opens one at the curve's start; otherwise it
						// adds that point again.
						Line(ref open, path, current);
						path.AddQuadraticBezier(q, qEnd);
						control = q;
						current = qEnd;
						continue;
					case 'C':
					case 'S':
						var c1 = char.ToUpperInvariant(command) == 'C' ? P(Next(), Next()) : new PointF(2 * current.X - control.X, 2 * current.Y - control.Y);
						var c2 = P(Next(), Next());
						var cEnd = P(Next(), Next());
						Line(ref open, path, current);
						// The cubic is flattened into 16 segments by evaluating its Bernstein form
						// at t = k/16; at t = 0.5 the points weigh 1/8, 3/8, 3/8 and 1/8.
						for (int k = 1; k <= 16; k++)
						{
							float t = k / 16f, m = 1 - t;
							path.AddLine(new PointF(m * m * m * current.X + 3 * m * m * t * c1.X + 3 * m * t * t * c2.X + t * t * t * cEnd.X,
								m * m * m * current.Y + 3 * m * m * t * c1.Y + 3 * m * t * t * c2.Y + t * t * t * cEnd.Y));
						}
						control = c2;
						current = cEnd;
						continue;
					case 'A':
						// The radii, rotation and two flags are read and dropped; only the end
						// point is kept.
						for (int k = 0; k < 5; k++)
							Next();
						current = control = P(Next(), Next());
						break;
					default:
						return path;
				}
				// Line, move and arc segments draw to the new current point, or open a figure
				// there after Z.
				Line(ref open, path, current);
			}
			End(FigureEnd.Open);
			return path;
		}

		/// <summary>Adds a line to point, first starting a figure there if none is open.</summary>
		private static void Line(ref bool open, GraphicsPath path, PointF point)
		{
			if (!open)
			{
				path.BeginFigure(point);
				open = true;
			}
			else
				path.AddLine(point);
		}

		private static Matrix3x2 ParseTransform(string text)
		{
			var result = Matrix3x2.Identity;
			if (string.IsNullOrEmpty(text))
				return result;
			// Unknown functions such as skewX count as identity.
			foreach (Match m in Regex.Matches(text, @"(\w+)\s*\(([^)]*)\)"))
			{
				var a = Numbers(m.Groups[2].Value);
				float A(int k, float otherwise = 0) => k < a.Count ? a[k] : otherwise;
				Matrix3x2 step;
				switch (m.Groups[1].Value)
				{
					// Missing arguments take identity values: 1 for the first and fourth, 0 for
					// the rest.
					case "matrix": step = new Matrix3x2(A(0, 1), A(1), A(2), A(3, 1), A(4), A(5)); break;
					case "translate": step = Matrix3x2.CreateTranslation(A(0), A(1)); break;
					case "scale": step = Matrix3x2.CreateScale(A(0, 1), A(1, A(0, 1))); break;
					// Degrees convert to radians; the centre defaults to the origin.
					case "rotate": step = Matrix3x2.CreateRotation(A(0) * (float)Math.PI / 180, new Vector2(A(1), A(2))); break;
					default: step = Matrix3x2.Identity; break;
				}
				// The rightmost transform applies first.
				result = step * result;
			}
			// translate(10) scale(2) maps 1,0 to 2,0 by the scale, then to 12,0 by the
			// translation.
			return result;
		}

		/// <summary>
		/// 10,20 1e2 gives 10, 20 and 100; null gives an empty list.
		/// </summary>
		private static List<float> Numbers(string text) => Regex.Matches(text ?? "", @"[-+]?(\d+\.?\d*|\.\d+)([eE][-+]?\d+)?").Cast<Match>().Select(m => float.Parse(m.Value, CultureInfo.InvariantCulture)).ToList();

		private static float Attr(XElement e, string name, float otherwise = 0)
		{
			var n = Numbers((string)e.Attribute(name));
			// Only the first number counts, so 10px reads as 10. A trailing % divides by 100.
			return n.Count > 0 ? n[0] * (((string)e.Attribute(name)).TrimEnd().EndsWith("%") ? 0.01f : 1) : otherwise;
		}

		/// <summary>
		/// Only the first number is read, so 2px gives 2.
		/// </summary>
		private static float Number(Dictionary<string, string> style, string name, float otherwise) =>
			style.TryGetValue(name, out var v) && Numbers(v).Count > 0 ? Numbers(v)[0] : otherwise;
	}
}
