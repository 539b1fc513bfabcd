using System;
using System.Collections.Generic;
using System.Drawing;

namespace GrapeCity.Documents.Drawing.Internal
{
	/// <summary>
	/// The area a line of some width covers along a path's figures, as a path of pieces filled
	/// together by the winding rule: a quadrilateral for each dash of each edge and a disc at
	/// each joint, all wound the same way so that overlaps add up and never cancel.
	/// </summary>
	internal static class StrokeOutline
	{
		internal static GraphicsPath Build(GraphicsPath path, float width, DashStyle dashStyle)
		{
			var stroke = new GraphicsPath { FillMode = FillMode.Winding };
			float half = Math.Max(width, 1f) / 2;
			float[] pattern = Pattern(dashStyle, half * 2);
			foreach (var figure in path.Figures)
			{
				var points = figure.Points;
				int edges = figure.Closed ? points.Length : points.Length - 1;
				// Distance along the figure, which picks the dash or gap each edge starts in.
				float along = 0;
				for (int k = 0; k < edges; k++)
				{
					PointF a = points[k], b = points[(k + 1) % points.Length];
					float length = (float)Math.Sqrt((b.X - a.X) * (b.X - a.X) + (b.Y - a.Y) * (b.Y - a.Y));
					if (length <= 0)
						continue;
					if (pattern == null)
					{
						AddPiece(stroke, a, b, half);
						AddDisc(stroke, b, half);
					}
					else
					{
						foreach (var (from, to) in Dashes(pattern, along, length))
							AddPiece(stroke, Lerp(a, b, from / length), Lerp(a, b, to / length), half);
					}
					along += length;
				}
			}
			return stroke;
		}

		/// <summary>Dash and gap lengths in turn, or null for a solid line.</summary>
		private static float[] Pattern(DashStyle dashStyle, float width)
		{
			switch (dashStyle)
			{
				case DashStyle.Dash: return new[] { 3 * width, width };
				case DashStyle.Dot: return new[] { width, width };
				case DashStyle.DashDot: return new[] { 3 * width, width, width, width };
				case DashStyle.DashDotDot: return new[] { 3 * width, width, width, width, width, width };
				default: return null;
			}
		}

		/// <summary>The dashes, as distances from the edge's start, of an edge starting at along.</summary>
		private static IEnumerable<(float, float)> Dashes(float[] pattern, float along, float length)
		{
			float period = 0;
			foreach (var p in pattern)
				period += p;
			float position = -(along % period);
			for (int k = 0; position < length; k = (k + 1) % pattern.Length)
			{
				float end = position + pattern[k];
				if (k % 2 == 0 && end > 0)
					yield return (Math.Max(position, 0), Math.Min(end, length));
				position = end;
			}
		}

		private static PointF Lerp(PointF a, PointF b, float t) => new PointF(a.X + (b.X - a.X) * t, a.Y + (b.Y - a.Y) * t);

		private static void AddPiece(GraphicsPath stroke, PointF a, PointF b, float half)
		{
			float dx = b.X - a.X, dy = b.Y - a.Y;
			float length = (float)Math.Sqrt(dx * dx + dy * dy);
			if (length <= 0)
				return;
			float nx = -dy / length * half, ny = dx / length * half;
			stroke.AddPolygon(new[] { new PointF(a.X + nx, a.Y + ny), new PointF(b.X + nx, b.Y + ny), new PointF(b.X - nx, b.Y - ny), new PointF(a.X - nx, a.Y - ny) });
		}

		/// <summary>A disc of eight sides, wound as AddPiece winds its pieces.</summary>
		private static void AddDisc(GraphicsPath stroke, PointF center, float half)
		{
			var points = new PointF[8];
			for (int k = 0; k < 8; k++)
			{
				double angle = -k * Math.PI / 4;
				points[k] = new PointF(center.X + half * (float)Math.Cos(angle), center.Y + half * (float)Math.Sin(angle));
			}
			stroke.AddPolygon(points);
		}

		internal static RectangleF Bounds(GraphicsPath path)
		{
			float minX = float.MaxValue, minY = float.MaxValue, maxX = float.MinValue, maxY = float.MinValue;
			foreach (var figure in path.Figures)
				foreach (var p in figure.Points)
				{
					minX = Math.Min(minX, p.X);
					minY = Math.Min(minY, p.Y);
					maxX = Math.Max(maxX, p.X);
					maxY = Math.Max(maxY, p.Y);
				}
			return minX <= maxX ? RectangleF.FromLTRB(minX, minY, maxX, maxY) : RectangleF.Empty;
		}
	}
}
