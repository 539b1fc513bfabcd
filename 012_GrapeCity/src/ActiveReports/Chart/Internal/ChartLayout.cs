using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using GrapeCity.ActiveReports.Chart.Core.Objects;
using GrapeCity.ActiveReports.Chart.Graphics;
using ChartPath = GrapeCity.ActiveReports.Chart.Drawing.Drawing2D.GraphicsPath;

namespace ActiveReports.Chart.Internal
{
	/// <summary>
	/// Draws the shapes series renderers hand it onto a plot. Shapes are given in a plane of the
	/// plot's space (X right, Y up from the plot's bottom left, Z into the depth) set with SetPlane;
	/// the view is flat, from the front, so depth does not show. Regions drawn between BeginRegion and
	/// EndRegion/EndPointRegion are registered for a mouse handler, and go to the image map when there is one.
	/// </summary>
	internal sealed class ChartLayout
	{
		private static readonly Vector3D towardsViewer = -Vector3D.OrtZ;

		private readonly BorderInfo context;
		private readonly RectangleF plot;
		private Vector3D xAxis = Vector3D.OrtX;
		private Vector3D yAxis = Vector3D.OrtY;
		private readonly List<RectangleF> drawn = new List<RectangleF>();
		private int regionStart;

		public ChartLayout(BorderInfo context, RectangleF plot)
		{
			this.context = context;
			this.plot = plot;
		}

		/// <summary>The origin of the current plane.</summary>
		public Vector3D Origin;

		/// <summary>The regions registered for mouse handlers.</summary>
		public List<KeyValuePair<IMouseHandler, RectangleF>> Regions { get; } = new List<KeyValuePair<IMouseHandler, RectangleF>>();

		/// <summary>Sets the plane shapes are given in: its origin and its X and Y directions.</summary>
		public void SetPlane(Vector3D origin, Vector3D x, Vector3D y)
		{
			Origin = origin;
			xAxis = x;
			yAxis = y;
		}

		/// <summary>Whether faces turned the given way are seen.</summary>
		public bool IsFacingViewer(Vector3D direction)
		{
			return direction.Dot(towardsViewer) > 0f;
		}

		/// <summary>Draws a shape.</summary>
		public void Draw(object shape)
		{
			System.Drawing.Graphics g = context.Graphics;
			LineShape line = shape as LineShape;
			if (line != null && line.Points != null && line.Points.Length > 1)
			{
				PointF[] points = Project(line.Points);
				using (Pen pen = MakePen(line.Line))
					if (pen != null)
					{
						pen.LineJoin = line.LineJoin == LineJoin.Round ? System.Drawing.Drawing2D.LineJoin.Round : line.LineJoin == LineJoin.Bevel ? System.Drawing.Drawing2D.LineJoin.Bevel : System.Drawing.Drawing2D.LineJoin.Miter;
						g.DrawLines(pen, points);
					}
				Drawn(points);
				return;
			}
			CurveShape curve = shape as CurveShape;
			if (curve != null && curve.Points != null && curve.Points.Length > 1)
			{
				PointF[] points = Project(curve.Points);
				using (Pen pen = MakePen(curve.Outline))
					if (pen != null)
						g.DrawCurve(pen, points, curve.Tension);
				Drawn(points);
				return;
			}
			BackdropFill fill = shape as BackdropFill;
			if (fill != null)
			{
				PointF[] corners = Project(new[] { new PointF(fill.X, fill.Y), new PointF(fill.X + fill.Width, fill.Y), new PointF(fill.X + fill.Width, fill.Y + fill.Height), new PointF(fill.X, fill.Y + fill.Height) });
				if (fill.Fill != null)
					using (Brush brush = new SolidBrush(context.Color(fill.Fill.Color)))
						g.FillPolygon(brush, corners);
				using (Pen pen = MakePen(fill.Outline))
					if (pen != null)
						g.DrawPolygon(pen, corners);
				Drawn(corners);
				return;
			}
			SeriesMarker marker = shape as SeriesMarker;
			if (marker != null && marker.MarkerType != MarkerStyles.MarkerType.None)
			{
				PointF center = Project(new[] { marker.Center })[0];
				RectangleF bounds = new RectangleF(center.X - marker.Size / 2, center.Y - marker.Size / 2, marker.Size, marker.Size);
				using (Brush brush = new SolidBrush(context.Color(marker.Fill != null ? marker.Fill.Color : Color.Gray)))
				using (Pen pen = MakePen(marker.Outline))
				{
					if (marker.MarkerType == MarkerStyles.MarkerType.Circle)
					{
						g.FillEllipse(brush, bounds);
						if (pen != null)
							g.DrawEllipse(pen, bounds);
					}
					else
					{
						g.FillRectangle(brush, bounds);
						if (pen != null)
							g.DrawRectangle(pen, bounds.X, bounds.Y, bounds.Width, bounds.Height);
					}
				}
				drawn.Add(bounds);
			}
		}

		/// <summary>Fills a path given in the current plane.</summary>
		public void FillPath(Backdrop backdrop, ChartPath path)
		{
			if (backdrop == null)
				return;
			path.Flatten(0.25f);
			PointF[] points = Project(path.PathPoints);
			if (points.Length < 3)
				return;
			using (Brush brush = new SolidBrush(context.Color(backdrop.Color)))
				context.Graphics.FillPolygon(brush, points);
			Drawn(points);
		}

		/// <summary>Starts a region.</summary>
		public void BeginRegion()
		{
			regionStart = drawn.Count;
		}

		/// <summary>Ends the region, registering it for the handler.</summary>
		public void EndRegion(IMouseHandler handler)
		{
			Register(handler, -1);
		}

		public void EndRegion(IMouseHandler handler, DrawParams parameters)
		{
			Register(handler, -1);
		}

		/// <summary>Ends the region of one point, registering it for the handler.</summary>
		public void EndPointRegion(IMouseHandler handler, int index)
		{
			Register(handler, index);
		}

		private void Register(IMouseHandler handler, int index)
		{
			if (drawn.Count <= regionStart)
				return;
			RectangleF bounds = drawn[regionStart];
			for (int i = regionStart + 1; i < drawn.Count; i++)
				bounds = RectangleF.Union(bounds, drawn[i]);
			Regions.Add(new KeyValuePair<IMouseHandler, RectangleF>(handler, bounds));
			if (context.ImageMap != null)
				context.ImageMap.Areas.Add(new ImageMapArea(bounds, handler.Name, index));
		}

		private PointF[] Project(PointF[] points)
		{
			PointF[] result = new PointF[points.Length];
			for (int i = 0; i < points.Length; i++)
			{
				Vector3D world = Origin + xAxis * points[i].X + yAxis * points[i].Y;
				result[i] = new PointF(plot.Left + world.X, plot.Bottom - world.Y);
			}
			return result;
		}

		private void Drawn(PointF[] points)
		{
			float left = points.Min(p => p.X);
			float top = points.Min(p => p.Y);
			drawn.Add(RectangleF.FromLTRB(left, top, points.Max(p => p.X), points.Max(p => p.Y)));
		}

		private Pen MakePen(Line line)
		{
			if (line == null || line.Weight <= 0 || line.Style == LineStyle.None)
				return null;
			var pen = new Pen(context.Color(line.Color), line.Weight);
			if (line.Style != LineStyle.Solid)
				pen.DashStyle = (System.Drawing.Drawing2D.DashStyle)line.Style - 1;
			return pen;
		}

		/// <summary>Keeps the current plane and clip for the scope, and puts them back after.</summary>
		public sealed class ClipScope : IDisposable
		{
			private readonly ChartLayout layout;
			private readonly Vector3D origin;
			private readonly Vector3D x;
			private readonly Vector3D y;
			private readonly System.Drawing.Drawing2D.GraphicsState state;

			public ClipScope(ChartLayout layout)
			{
				this.layout = layout;
				origin = layout.Origin;
				x = layout.xAxis;
				y = layout.yAxis;
				state = layout.context.Graphics.Save();
			}

			public void Dispose()
			{
				layout.SetPlane(origin, x, y);
				layout.context.Graphics.Restore(state);
			}
		}
	}
}
