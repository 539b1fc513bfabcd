using System;
using System.Collections.Generic;
using System.Drawing;
using GrapeCity.Documents.Drawing.Internal;

namespace GrapeCity.Documents.Drawing
{
	/// <summary>
	/// Closed figures, each kept as a polygon, filled together by FillMode.
	/// </summary>
	public class GraphicsPath : IPath
	{
		private readonly List<PathFigure> figures = new List<PathFigure>();

		// The figure being built between BeginFigure and EndFigure.
		private List<PointF> open;

		public FillMode FillMode { get; set; } = FillMode.Alternate;

		internal PathFigure[] Figures => figures.ToArray();

		public void AddPolygon(PointF[] points)
		{
			figures.Add(new PathFigure((PointF[])points.Clone()));
		}

		public void AddRectangle(RectangleF rect)
		{
			AddPolygon(new[] { new PointF(rect.Left, rect.Top), new PointF(rect.Right, rect.Top), new PointF(rect.Right, rect.Bottom), new PointF(rect.Left, rect.Bottom) });
		}

		/// <summary>
		/// Adds the ellipse inscribed in rect as a polygon fine enough that no chord strays half
		/// a unit from the curve.
		/// </summary>
		public void AddEllipse(RectangleF rect)
		{
			float rx = rect.Width / 2, ry = rect.Height / 2;
			int n = Math.Max(16, (int)(Math.PI * Math.Sqrt(Math.Max(rx, ry) * 8)));
			var points = new PointF[n];
			for (int i = 0; i < n; i++)
			{
				double a = 2 * Math.PI * i / n;
				points[i] = new PointF(rect.X + rx + (float)(rx * Math.Cos(a)), rect.Y + ry + (float)(ry * Math.Sin(a)));
			}
			figures.Add(new PathFigure(points));
		}

		public void BeginFigure(PointF point)
		{
			open = new List<PointF> { point };
		}

		public void AddLine(PointF point)
		{
			open.Add(point);
		}

		/// <summary>
		/// Adds the curve from the last point through control to end as a run of short lines.
		/// </summary>
		public void AddQuadraticBezier(PointF control, PointF end)
		{
			PointF start = open[open.Count - 1];
			const int steps = 16;
			for (int k = 1; k <= steps; k++)
			{
				float t = (float)k / steps, m = 1 - t;
				open.Add(new PointF(m * m * start.X + 2 * m * t * control.X + t * t * end.X, m * m * start.Y + 2 * m * t * control.Y + t * t * end.Y));
			}
		}

		public void EndFigure(FigureEnd figureEnd)
		{
			figures.Add(new PathFigure(open.ToArray(), figureEnd == FigureEnd.Closed));
			open = null;
		}

		public void Dispose()
		{
		}
	}
}
