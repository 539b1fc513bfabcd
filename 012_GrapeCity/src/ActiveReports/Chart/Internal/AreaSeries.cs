/*
 * Renders an area series as a smoothed region with depth. RenderAreaSeries trims repeated-X end
 * points from the curve it receives and builds a CurveShape. It then runs a fixed sequence of
 * passes that draw the top and bottom faces, the two side faces, and the curve front with its
 * fill. DrawVerticalEdge and DrawHorizontalEdge each set a drawing plane inside a clip scope and
 * draw a BackdropFill that is Depth deep. FillCurveArea closes the spline down to y = 0 and fills
 * it.
 */
using System;
using System.Collections;
using System.Drawing;
using GrapeCity.ActiveReports.Chart.Core.Objects;
using GrapeCity.ActiveReports.Chart.Graphics;
using GraphicsPath = GrapeCity.ActiveReports.Chart.Drawing.Drawing2D.GraphicsPath;
namespace ActiveReports.Chart.Internal
{
	/// <summary>
	///   Область со сглаженной границей.
	/// </summary>
	internal sealed class AreaSeries : AreaSeriesBase
	{
		/// <summary>
		/// Spline tension shared by the CurveShape and by AddCurve in FillCurveArea, so the outline
		/// and the fill follow the same curve.
		/// </summary>
		private float tension = 0.5f;
		/// <summary>
		///   Создает экземпляр объекта <see cref="T:ActiveReports.Chart.Internal.AreaSeries" />.
		/// </summary>
		/// <param name="chart">Объект <see cref="T:SeriesContext" />.</param>
		public AreaSeries(SeriesContext chart)
			: base(chart, true)
		{
		}

		protected override void RenderAreaSeries(ChartLayout context, ArrayList curve, SeriesData seriesData)
		{
			FillSeriesElement area = seriesData.Style as FillSeriesElement;
			// The style must be a FillSeriesElement and the curve needs at least two points;
			// otherwise nothing is drawn.
			if (area == null || curve.Count < 2)
			{
				return;
			}
			int count = curve.Count;
			int start = 0;
			PointF point;
			if (count > 1)
			{
				point = (PointF)curve[count - 1];
				float x = point.X;
				point = (PointF)curve[count - 2];
				// If the last two points share X, the final point is left out. For example, 5
				// points whose last two are both at X = 8 give count 4.
				if (x == point.X)
				{
					count--;
				}
			}
			point = (PointF)curve[0];
			float firstX = point.X;
			point = (PointF)curve[1];
			// The same test at the front sets start to 1, so the copy below skips point 0. Five
			// points with repeated X at both ends give count 3, copied from indexes 1 to 3.
			if (firstX == point.X)
			{
				count--;
				start = 1;
			}
			// Trimming can leave fewer than two points, and then no shape is built.
			if (count >= 2)
			{
				PointF[] points = new PointF[count];
				for (int i = 0; i < count; i++)
				{
					points[i] = (PointF)curve[i + start];
				}
				Backdrop backdrop = null;
				// The fpk backdrop takes precedence over Fill when both are set.
				if (area.fpk != null)
				{
					backdrop = area.fpk.Backdrop;
				}
				else if (area.Fill != null)
				{
					backdrop = area.Fill.Backdrop;
				}
				CurveShape shape = new CurveShape(area.Line, backdrop, area.Depth, tension, points);
				// A zero-weight outline counts as no outline, so the shape is queued only if Fill
				// is set.
				if (shape.Outline != null && shape.Outline.Weight == 0)
				{
					shape.Outline = null;
				}
				// Passes run from -1 to 3. Pass -1 draws the top face when OrtY faces the viewer,
				// passes 0 and 2 draw the side faces, pass 1 draws the curve and its fill, and
				// pass 3 draws the bottom face when -OrtY faces the viewer.
				int side = -1;
				while (true)
				{
					if (side == 1)
					{
						if (shape.Outline != null || shape.Fill != null)
						{
							context.Draw(shape);
						}
						FillCurveArea(context, area.Line, backdrop, points);
					}
					else if (side == 0 || side == 2)
					{
						// The base of each side face is the Y of curve[0], which is the untrimmed
						// first point even when start is 1.
						point = (PointF)curve[0];
						// When IsFacingViewer(OrtX) holds, pass 0 takes the first point and pass 2 the last;
						// otherwise they swap.
						int index = ((!context.IsFacingViewer(Vector3D.OrtX)) ? ((side == 0) ? (count - 1) : 0) : ((side == 0) ? 0 : (count - 1)));
						PointF edgePoint = points[index];
						// A side face with no height is skipped.
						if (edgePoint.Y != point.Y)
						{
							DrawVerticalEdge(context, area, point, edgePoint);
						}
					}
					else if ((side == 3 && context.IsFacingViewer(-Vector3D.OrtY)) || (side == -1 && context.IsFacingViewer(Vector3D.OrtY)))
					{
						// The horizontal face spans from the untrimmed first point to the last
						// trimmed point.
						PointF first = (PointF)curve[0];
						PointF last = points[count - 1];
						if (first.X != last.X)
						{
							DrawHorizontalEdge(context, area, first, last);
						}
					}
					side++;
					if (side >= 4)
					{
						break;
					}
				}
			}
		}

		/// <summary>
		/// Draws a face Depth deep, standing at end.X and rising by end.Y - start.Y.
		/// </summary>
		private void DrawVerticalEdge(ChartLayout layout, FillSeriesElement area, PointF start, PointF end)
		{
			using (new ChartLayout.ClipScope(layout))
			{
				// The plane origin is (end.X, start.Y) with axes -OrtZ and OrtY, so the face runs
				// back into the depth and up the Y axis.
				layout.SetPlane(layout.Origin + new Vector3D(end.X, start.Y, 0f), -Vector3D.OrtZ, Vector3D.OrtY);
				float x = 0f;
				float y = 0f;
				float width = area.Depth;
				// This rectangle, with the full plot height, is used only to fit the backdrop; the
				// drawn size is set by the BackdropFill below.
				float height = PlotTop - PlotBottom;
				RectangleF rectangle = new RectangleF(x, y, width, height);
				Backdrop backdrop = (area.Fill != null) ? area.Fill.Backdrop : area.fpk.Backdrop;
				// A vertical gradient is replaced by a plain backdrop built from Color; any other
				// style is fitted to the face rectangle.
				if (backdrop.Style == BackdropStyle.Gradient && backdrop.Gradient == BackdropGradient.Vertical)
				{
					backdrop = new Backdrop(backdrop.Color);
				}
				else
				{
					backdrop.FitToRectangle(rectangle);
				}
				// The drawn face is Depth wide and end.Y - start.Y high, which can be negative.
				BackdropFill value = new BackdropFill(area.Line, backdrop, 0f, 0f, area.Depth, end.Y - start.Y);
				layout.Draw(value);
			}
		}

		private void DrawHorizontalEdge(ChartLayout layout, FillSeriesElement area, PointF start, PointF end)
		{
			using (new ChartLayout.ClipScope(layout))
			{
				// The plane sits at start.X on the X axis with axes OrtX and -OrtZ, giving a
				// horizontal face lying in depth.
				layout.SetPlane(layout.Origin + new Vector3D(start.X, 0f, 0f), Vector3D.OrtX, -Vector3D.OrtZ);
				float x = 0f;
				float y = 0f;
				// The fitting width is the absolute span, while the BackdropFill below uses the
				// signed span end.X - start.X.
				float width = Math.Abs(end.X - start.X);
				float height = area.Depth;
				RectangleF rectangle = new RectangleF(x, y, width, height);
				Backdrop backdrop = (area.Fill != null) ? area.Fill.Backdrop : area.fpk.Backdrop;
				if (backdrop.Style == BackdropStyle.Gradient && backdrop.Gradient == BackdropGradient.Vertical)
				{
					backdrop = new Backdrop(backdrop.Color);
				}
				else
				{
					backdrop.FitToRectangle(rectangle);
				}
				BackdropFill value = new BackdropFill(area.Line, backdrop, 0f, 0f, end.X - start.X, area.Depth);
				layout.Draw(value);
			}
		}

		private void FillCurveArea(ChartLayout layout, Line line, Backdrop backdrop, PointF[] points)
		{
			using (GraphicsPath path = new GraphicsPath())
			{
				PointF first = points[0];
				PointF last = points[points.Length - 1];
				// The path rises from (first.X, 0) to the first point, follows the spline, drops
				// from the last point back to y = 0 and closes. It encloses the area between the
				// curve and zero.
				path.AddLine(first.X, 0f, first.X, first.Y);
				path.AddCurve(points, tension);
				path.AddLine(last.X, last.Y, last.X, 0f);
				path.CloseFigure();
				layout.FillPath(backdrop, path);
			}
		}

		public override LegendItem[] GetLegendItems(SeriesData a)
		{
			return MakeLegendItems(a, StdLegendMarkers.Area);
		}
	}
}
