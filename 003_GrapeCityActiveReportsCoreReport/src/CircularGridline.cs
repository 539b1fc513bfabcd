/*
 * Draws one major or minor gridline as a circular arc around a center point, over a given start
 * angle and sweep. _shape returns an elliptical arc with equal radii, and _hitTestShape returns a
 * sector band around the arc, so a hit can land near the line and not only on it. RenderContent
 * sets up the line style, then passes drawGroup a callback that draws the ring with fill turned
 * off.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class CircularGridline : GridLineElement
    {
        protected readonly IPoint Center;
        protected readonly double Radius;
        protected readonly double StartAngle;
        protected readonly double SweepAngle;

        public CircularGridline(IAxisView val, double ox, bool isMajor, IPoint center, double radius, double startAngle,
          double sweepAngle) : base(val, ox, isMajor)
        {
            this.Center = center;
            this.Radius = radius;
            this.StartAngle = startAngle;
            this.SweepAngle = sweepAngle;
        }

        public override void _unvisualizeGridline(List<double> leak)
        {
        }

        protected override IShape _shape()
        {
            return new EllipticalArcShape(this.Center, this.Radius, this.Radius, this.strokeWidth, this.StartAngle, this.SweepAngle);
        }

        protected override ShapeBase _hitTestShape()
        {
            // The hit band is never thinner than a value read from ChartDataLoader, so a thin
            // stroke still gets a usable target.
            double num = this.strokeWidth < ChartDataLoader.GetDoubleValue(31) ? ChartDataLoader.GetDoubleValue(31) : this.strokeWidth;
            // The band spans half the width on each side of the radius; for Radius 50 and width 4
            // it runs from radius 48 to 52.
            return new SectorShape(this.Center, this.Radius + num / 2.0, this.Radius - num / 2.0, this.StartAngle, this.SweepAngle);
        }

        protected override void RenderContent(IRenderSurface g, IRenderState evaluator)
        {
            g.beginTransform();
            // Style is cleared first, then the default style, the gridline style and the option
            // style are applied in that order, so the option style is set last.
            StyleBuilder._clearStyle(g);
            if (this.isMajor)
            {
                StyleBuilder._applyStyle(g, this.GetDefaultMajorLineStyle());
                this.ApplyGridlineStyle(g);
                ChartOptionConverter._applyLineStyleFromStyleOption(g, this.GetMajorGridStyle());
            }
            else
            {
                StyleBuilder._applyStyle(g, this.GetDefaultMinorLineStyle());
                this.ApplyGridlineStyle(g);
                ChartOptionConverter._applyLineStyleFromStyleOption(g, this.GetMinorGridStyle());
            }
            g.drawGroup("", null, null, new RenderCallback(this.DrawRing));
            g.restoreTransform();
        }

        private void DrawRing(IRenderSurface renderer)
        {
            // The current fill is saved, set to none for the donut, then put back, so the ring is
            // drawn as an outline and the surface's fill stays as it was.
            IColor fill = renderer.fill;
            StyleBuilder._applyFill(renderer, ChartColor.None());
            renderer.drawDonut(this.Center.X, this.Center.Y, this.Radius, this.Radius, this.StartAngle, this.SweepAngle, null, null);
            StyleBuilder._applyFill(renderer, fill);
        }
    }
}
