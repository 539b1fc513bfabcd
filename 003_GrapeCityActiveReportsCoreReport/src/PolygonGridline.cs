/*
 * Draws a major or minor gridline as a polygon whose corners lie on a circle of Radius around
 * Center, one corner for each entry in Angles. GetPolygonPoints turns each angle into a point, and
 * RenderContent styles the surface the same way as the circular gridline and draws lines through
 * those points with fill off. _hitTestShape builds a band just outside and just inside the polygon
 * for hit testing.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class PolygonGridline : CircularGridline
    {
        private readonly List<double> Angles;

        public PolygonGridline(IAxisView val, double ox, bool isMajor, IPoint center, double radius, double startAngle,
          double sweepAngle, List<double> angles) : base(val, ox, isMajor, center, radius, startAngle,
          sweepAngle)
        {
            this.Angles = angles;
        }

        /// <summary>
        /// Each angle maps to (cos·Radius + X, sin·Radius + Y); with Radius 10, center (0,0) and
        /// angle 0 the point is (10,0). A null Angles gives an empty list.
        /// </summary>
        private List<IPoint> GetPolygonPoints()
        {
            List<double> angles = this.Angles;
            List<IPoint> points = new List<IPoint>();


            if (angles != null)
            {
                for (int index = 0; index < angles.Count; ++index)
                {
                    double angle = ArrayExtensions.Get(angles, index);
                    double x = MathHelper.cos(angle) * this.Radius + this.Center.X;
                    double y = MathHelper.sin(angle) * this.Radius + this.Center.Y;
                    ArrayExtensions.Push(points, new IPoint[] { new Point2D(x, y) });
                }
            }


            return points;
        }

        protected override IShape _shape()
        {
            return new PolygonShape(this.Center, this.Radius, this.Angles, this.strokeWidth);
        }

        protected override ShapeBase _hitTestShape()
        {
            List<double> angles = this.Angles;
            List<IPoint> points = new List<IPoint>();
            // As in the circular gridline, the hit width has a lower bound from ChartDataLoader;
            // num2 and num3 are the outer and inner radii, half that width from Radius.
            double num1 = this.strokeWidth < ChartDataLoader.GetDoubleValue(31) ? ChartDataLoader.GetDoubleValue(31) : this.strokeWidth;
            double num2 = this.Radius + num1 / 2.0;
            double num3 = this.Radius - num1 / 2.0;


			// With two or fewer angles no points are added, and the hit shape is built from an
			// empty list.
			if (angles.Count > 2)
			{
				for (int index = 0; index < angles.Count; ++index)
				{
					double angle = ArrayExtensions.Get(angles, index);
					double x = MathHelper.cos(angle) * num2 + this.Center.X;
					double y = MathHelper.sin(angle) * num2 + this.Center.Y;
					ArrayExtensions.Push(points, new IPoint[] { new Point2D(x, y) });
				}

				// The inner points are added in reverse order, so the outer ring followed by the
				// inner ring traces one outline around the band instead of a crossing shape.
				for (int index = angles.Count - 1; index >= 0; --index)
				{
					double angle = ArrayExtensions.Get(angles, index);
					double x = MathHelper.cos(angle) * num3 + this.Center.X;
					double y = MathHelper.sin(angle) * num3 + this.Center.Y;
					ArrayExtensions.Push(points, new IPoint[] { new Point2D(x, y) });
				}
			}


            return new PolygonShape2(points);
        }

        protected override void RenderContent(IRenderSurface g, IRenderState evaluator)
        {
            string num = "";

			g.beginTransform();
			StyleBuilder._clearStyle(g);
			if (isMajor)
			{
				StyleBuilder._applyStyle(g, GetDefaultMajorLineStyle());
				ApplyGridlineStyle(g);
				ChartOptionConverter._applyLineStyleFromStyleOption(g, GetMajorGridStyle());
			}
			else
			{
				StyleBuilder._applyStyle(g, GetDefaultMinorLineStyle());
				ApplyGridlineStyle(g);
				ChartOptionConverter._applyLineStyleFromStyleOption(g, GetMinorGridStyle());
			}


            // The points are computed once, before drawGroup, and captured by the callback, which
            // splits them into separate x and y lists for drawLines.
            List<IPoint> points = GetPolygonPoints();
            g.drawGroup(num, null, null, new RenderCallback(subRenderer =>
            {
                IColor fill = subRenderer.fill;
                StyleBuilder._applyFill(subRenderer, ChartColor.None());
                List<double> x = ArrayExtensions.Map<double, IPoint>(points, p => p.X);
                List<double> y = ArrayExtensions.Map<double, IPoint>(points, p => p.Y);
                subRenderer.drawLines(x, y, null, null);
                StyleBuilder._applyFill(subRenderer, fill);
            }));
            g.restoreTransform();
        }
    }
}
