using System.Collections.Generic;
using System.Drawing;
using GrapeCity.Documents.Text;

namespace GrapeCity.Documents.Drawing.Internal
{
	/// <summary>
	/// The outlines of a laid-out word's glyphs as the system's fonts give them, with its
	/// underline and strike-through bars, as a path to fill by the winding rule.
	/// </summary>
	internal static class GlyphOutline
	{
		internal static GraphicsPath Of(TextLayout.Fragment fragment, PointF origin)
		{
			var path = new GraphicsPath { FillMode = FillMode.Winding };
			float x = origin.X + fragment.X, y = origin.Y + fragment.Y;
			using (var glyphs = new System.Drawing.Drawing2D.GraphicsPath())
			{
				glyphs.AddString(fragment.Text, fragment.Family, (int)fragment.Style, fragment.Size, new PointF(x, y), StringFormat.GenericTypographic);
				if (glyphs.PointCount > 0)
				{
					glyphs.Flatten();
					var points = glyphs.PathPoints;
					var types = glyphs.PathTypes;
					var figure = new List<PointF>();
					for (int k = 0; k < points.Length; k++)
					{
						// Type 0 starts a figure; each contour is closed.
						if ((types[k] & 7) == 0 && figure.Count > 0)
						{
							path.AddPolygon(figure.ToArray());
							figure.Clear();
						}
						figure.Add(points[k]);
					}
					if (figure.Count > 0)
						path.AddPolygon(figure.ToArray());
				}
			}
			var family = fragment.Family;
			float baseline = y + fragment.Size * family.GetCellAscent(fragment.Style) / family.GetEmHeight(fragment.Style);
			float thickness = System.Math.Max(fragment.Size / 14, 1f);
			if (fragment.Format.Underline)
				path.AddRectangle(new RectangleF(x, baseline + thickness, fragment.Width, thickness));
			if (fragment.Format.Strikethrough)
				path.AddRectangle(new RectangleF(x, baseline - fragment.Size * 0.3f, fragment.Width, thickness));
			return path;
		}
	}
}
