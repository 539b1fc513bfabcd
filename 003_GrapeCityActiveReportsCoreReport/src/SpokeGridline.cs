/*
 * Draws a major or minor gridline as a straight segment from start to end, with its angle supplied
 * by the caller. _shape returns a two-point polyline, and _hitTestShape returns a rotated
 * rectangle laid over the segment. RenderContent applies the line style, then draws the segment
 * inside a group.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class SpokeGridline : GridLineElement
    {
        private readonly IPoint start;
        private readonly IPoint end;
        private readonly double angle;

        public SpokeGridline(IAxisView val, double ox, bool isMajor, IPoint start, IPoint end, double angle) : base(val, ox, isMajor)
        {
            this.start = start;
            this.end = end;
            this.angle = angle;
        }

        public override void _unvisualizeGridline(List<double> leak)
        {
        }

        protected override IShape _shape()
        {
            return new PolylineShape(new List<IPoint>()
            {
              this.start,
              this.end
            }, new double?(this.strokeWidth));
        }

        protected override ShapeBase _hitTestShape()
        {
            // The hit rectangle is centered on the segment's midpoint; for start (0,0) and end
            // (3,4) the center is (1.5,2) and the length a is 5.
            double x = (this.start.X + this.end.X) / 2.0;
            double y = (this.start.Y + this.end.Y) / 2.0;
            // The rectangle's rotation is the spoke angle minus PI times a ChartDataLoader value,
            // halved.
            double num1 = this.angle - MathHelper.PI * ChartDataLoader.GetDoubleValue(28) / 2.0;
            double a = MathHelper.sqrt(MathHelper.pow(MathHelper.abs(this.start.X - this.end.X), 2.0) + MathHelper.pow(MathHelper.abs(this.start.Y - this.end.Y),
              2.0));
            // The rectangle's width is the stroke width, raised to a ChartDataLoader minimum when
            // the stroke is thinner.
            double num2 = this.strokeWidth < ChartDataLoader.GetDoubleValue(31) ? ChartDataLoader.GetDoubleValue(31) : this.strokeWidth;
            return new RotatedShape(x, y, a, num2, num1);
        }

        protected override void RenderContent(IRenderSurface g, IRenderState evaluator)
        {
            string num = "";
            g.beginTransform();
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
            g.drawGroup(num, null, null, new RenderCallback(this.DrawSpoke));
            g.restoreTransform();
        }

        /// <summary>
        /// Unlike the circular and polygon gridlines, this callback leaves the fill untouched and
        /// calls only drawLine.
        /// </summary>
        private void DrawSpoke(IRenderSurface renderer)
        {
            renderer.drawLine(this.start.X, this.start.Y, this.end.X, this.end.Y, null, null);
        }
    }
}
