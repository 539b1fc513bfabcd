/*
 * Builds an SVG drawing in memory. The constructor makes an svg root with a defs child, and each
 * FillShape turns a path's figures into a path element whose fill SetFill derives from the brush.
 * DrawImage and DrawSvg add image and nested svg elements. Gradient, hatch and visible image
 * brushes become definitions in defs, named through a per-instance counter and referenced by url.
 * ToSvgDocument copies the accumulated tree, so drawing may continue afterwards without changing a
 * document already taken.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml.Linq;
using GrapeCity.Documents.Drawing;
using Brush = GrapeCity.Documents.Drawing.Brush;
using SolidBrush = GrapeCity.Documents.Drawing.SolidBrush;
using HatchBrush = GrapeCity.Documents.Drawing.HatchBrush;
using LinearGradientBrush = GrapeCity.Documents.Drawing.LinearGradientBrush;

namespace GrapeCity.Documents.Svg
{
	/// <summary>
	/// Draws into a new SVG document of the given size in pixels: each filled shape becomes a
	/// path element, and each brush other than a solid one a gradient or pattern definition.
	/// </summary>
	public class GcSvgGraphics : GcGraphics
	{
		/// <summary>
		/// root collects every element drawn. defs is its first child, so definitions added later
		/// by Define still come before the shapes that refer to them.
		/// </summary>
		private readonly XElement root, defs;
		/// <summary>
		/// Last id handed out by Define. It is pre-incremented, so the first definition is b1. The
		/// count is per instance, so ids are unique only within this drawing.
		/// </summary>
		private int nextId;

		public GcSvgGraphics(float width, float height)
		{
			defs = new XElement(GcSvgDocument.Ns + "defs");
			// The view box matches width and height, so one user unit is one pixel and shape
			// coordinates go out unscaled; 200 by 100 gives viewBox 0 0 200 100.
			root = new XElement(GcSvgDocument.Ns + "svg",
				new XAttribute("width", Number(width)), new XAttribute("height", Number(height)),
				new XAttribute("viewBox", $"0 0 {Number(width)} {Number(height)}"), defs);
		}

		/// <summary>
		/// The trial licence stays in force: no key is checked or granted here.
		/// </summary>
		public void ApplyLicenseKey(string key)
		{
		}

		protected override void FillShape(GraphicsPath path, Brush brush, RectangleF bounds)
		{
			var data = new StringBuilder();
			foreach (var figure in path.Figures)
			{
				var points = figure.Points;
				// Each figure becomes M to its first point and L to the rest, so
				// (0,0),(10,0),(0,10) gives M0 0 L10 0 L0 10. The space before each L separates it
				// from the previous coordinates.
				for (int k = 0; k < points.Length; k++)
					data.Append(k == 0 ? "M" : " L").Append(Number(points[k].X)).Append(' ').Append(Number(points[k].Y));
				// Only closed figures get Z. An open figure is followed directly by the next M,
				// which path data accepts because each command letter starts a new segment.
				if (figure.Closed)
					data.Append(" Z ");
			}
			// Trim drops the space after a final Z. The fill rule follows the path's FillMode:
			// Winding becomes nonzero and anything else becomes evenodd, so overlaps and holes
			// fill alike.
			var element = new XElement(GcSvgDocument.Ns + "path", new XAttribute("d", data.ToString().Trim()),
				new XAttribute("fill-rule", path.FillMode == FillMode.Winding ? "nonzero" : "evenodd"));
			SetFill(element, brush);
			// The transform is written as matrix(a b c d e f) in M11, M12, M21, M22, M31, M32
			// order, matching Matrix3x2's row-vector form x' = x*M11 + y*M21 + M31, y' = x*M12 +
			// y*M22 + M32. An identity transform is left out.
			if (!Transform.IsIdentity)
			{
				var m = Transform;
				element.SetAttributeValue("transform", $"matrix({Number(m.M11)} {Number(m.M12)} {Number(m.M21)} {Number(m.M22)} {Number(m.M31)} {Number(m.M32)})");
			}
			// Elements are appended in call order, so later shapes paint over earlier ones.
			root.Add(element);
		}

		private void SetFill(XElement element, Brush brush)
		{
			// Each gradient, hatch or visible image brush adds a fresh definition, even when an
			// identical one already exists.
			switch (brush)
			{
				case SolidBrush solid:
					// The brush's packed colour value is reinterpreted as ARGB, so its alpha
					// reaches SetColor and becomes fill-opacity.
					SetColor(element, "fill", Color.FromArgb((int)solid.Color));
					return;
				case LinearGradientBrush linear:
					// Only the start and end colours become stops, at offsets 0 and 1; the end
					// points are copied unchanged.
					element.SetAttributeValue("fill", Define(new XElement(GcSvgDocument.Ns + "linearGradient",
						new XAttribute("x1", Number(linear.StartPoint.X)), new XAttribute("y1", Number(linear.StartPoint.Y)),
						new XAttribute("x2", Number(linear.EndPoint.X)), new XAttribute("y2", Number(linear.EndPoint.Y)),
						Stop(0, linear.StartColor), Stop(1, linear.EndColor))));
					return;
				case RadialGradientBrush radial:
					// The end circle's centre becomes cx, cy and the start circle's centre the
					// focal point fx, fy; the radius is written as 0.5.
					element.SetAttributeValue("fill", Define(new XElement(GcSvgDocument.Ns + "radialGradient",
						new XAttribute("cx", Number(radial.CenterOfEndCircle.X)), new XAttribute("cy", Number(radial.CenterOfEndCircle.Y)), new XAttribute("r", "0.5"),
						new XAttribute("fx", Number(radial.CenterOfStartCircle.X)), new XAttribute("fy", Number(radial.CenterOfStartCircle.Y)),
						Stop(0, radial.StartColor), Stop(1, radial.EndColor))));
					return;
				case HatchBrush hatch:
					// An 8 by 8 userSpaceOnUse tile is filled with the back colour. A 1 by 1
					// fore-colour cell is then laid wherever IsSet holds for x and y from 0 to 7,
					// and the tiles repeat from the user-space origin.
					var pattern = new XElement(GcSvgDocument.Ns + "pattern", new XAttribute("patternUnits", "userSpaceOnUse"),
						new XAttribute("width", "8"), new XAttribute("height", "8"));
					pattern.Add(Cell(0, 0, 8, hatch.BackColor));
					for (int y = 0; y < 8; y++)
						for (int x = 0; x < 8; x++)
							if (hatch.IsSet(x, y))
								pattern.Add(Cell(x, y, 1, hatch.ForeColor));
					element.SetAttributeValue("fill", Define(pattern));
					return;
				// An image brush whose Visible is false matches no case and falls to the default,
				// so the shape gets no fill.
				case ImageBrush image when image.Visible:
					string png;
					using (var stream = new MemoryStream())
					{
						image.Image.SaveAsPng(stream);
						// The image is encoded as PNG and embedded as base64 in a data URI, so the
						// SVG holds no outside file reference.
						png = Convert.ToBase64String(stream.ToArray());
					}
					// The tile has the image's size in pixels, so the image repeats unscaled, one
					// pixel per user unit.
					var w = Number(image.Image.PixelWidth);
					var h = Number(image.Image.PixelHeight);
					element.SetAttributeValue("fill", Define(new XElement(GcSvgDocument.Ns + "pattern", new XAttribute("patternUnits", "userSpaceOnUse"),
						new XAttribute("width", w), new XAttribute("height", h),
						new XElement(GcSvgDocument.Ns + "image", new XAttribute("width", w), new XAttribute("height", h),
							new XAttribute("href", "data:image/png;base64," + png)))));
					return;
				default:
					// A null brush or any other brush type leaves the shape unfilled.
					element.SetAttributeValue("fill", "none");
					return;
			}
		}

		/// <summary>Adds the definition under a new id and returns the reference to it.</summary>
		private string Define(XElement definition)
		{
			string id = "b" + ++nextId;
			definition.SetAttributeValue("id", id);
			defs.Add(definition);
			return $"url(#{id})";
		}

		private static XElement Stop(float offset, Color color)
		{
			var stop = new XElement(GcSvgDocument.Ns + "stop", new XAttribute("offset", Number(offset)));
			// Because the attribute is stop-color, SetColor writes any alpha as stop-opacity.
			SetColor(stop, "stop-color", color);
			return stop;
		}

		private static XElement Cell(int x, int y, int size, Color color)
		{
			var cell = new XElement(GcSvgDocument.Ns + "rect", new XAttribute("x", x), new XAttribute("y", y), new XAttribute("width", size), new XAttribute("height", size));
			SetColor(cell, "fill", color);
			return cell;
		}

		/// <summary>Sets the colour as #rrggbb, with an opacity attribute when not fully opaque.</summary>
		private static void SetColor(XElement element, string attribute, Color color)
		{
			element.SetAttributeValue(attribute, $"#{color.R:x2}{color.G:x2}{color.B:x2}");
			// The hex is lower case, two digits per channel. An alpha of 128 adds an opacity of
			// 128/255, written as 0.502.
			if (color.A != 255)
				element.SetAttributeValue(attribute == "fill" ? "fill-opacity" : "stop-opacity", Number(color.A / 255f));
		}

		/// <summary>
		/// Places the image over rect, as an image element holding its PNG.
		/// </summary>
		public override void DrawImage(Imaging.GcBitmap image, RectangleF rect, RectangleF? clip, ImageAlign align)
		{
			var png = new System.IO.MemoryStream();
			image.SaveAsPng(png);
			root.Add(new XElement(GcSvgDocument.Ns + "image", new XAttribute("x", Number(rect.X)), new XAttribute("y", Number(rect.Y)),
				new XAttribute("width", Number(rect.Width)), new XAttribute("height", Number(rect.Height)),
				new XAttribute("preserveAspectRatio", "none"), new XAttribute("href", "data:image/png;base64," + System.Convert.ToBase64String(png.ToArray()))));
		}

		/// <summary>
		/// Places the document's drawing over rect, as a nested svg element.
		/// </summary>
		public void DrawSvg(GcSvgDocument document, RectangleF rect)
		{
			// A deep copy of the source root, so the document passed in is left unchanged and can
			// be drawn again.
			var nested = new XElement(document.RootSvg.Element);
			// Without a view box the drawing would not scale to the rectangle; its measured
			// size at 96 dpi, the unit of plain numbers, serves as one.
			if (document.RootSvg.ViewBox == null)
			{
				var size = document.Measure(PointF.Empty, 96f);
				nested.SetAttributeValue("viewBox", $"0 0 {Number(size.Width)} {Number(size.Height)}");
			}
			// Setting x, y, width and height on the copy replaces whatever the source root had, so
			// its view box is fitted into rect.
			nested.SetAttributeValue("x", Number(rect.X));
			nested.SetAttributeValue("y", Number(rect.Y));
			nested.SetAttributeValue("width", Number(rect.Width));
			nested.SetAttributeValue("height", Number(rect.Height));
			root.Add(nested);
		}

		/// <summary>
		/// The root is copied deeply. Drawing more after this call does not alter the returned
		/// document, and editing that document does not alter this drawing.
		/// </summary>
		public GcSvgDocument ToSvgDocument() => new GcSvgDocument(new XDocument(new XElement(root)));

		/// <summary>
		/// The invariant culture keeps the decimal point a dot. 0.### gives at most three decimals
		/// with trailing zeros dropped: 12.5 stays 12.5, 1/3 gives 0.333, and 2 gives 2.
		/// </summary>
		private static string Number(float value) => value.ToString("0.###", CultureInfo.InvariantCulture);
	}
}
