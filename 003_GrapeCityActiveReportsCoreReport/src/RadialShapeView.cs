/*
 * Draws a legend icon as a four-cornered polygon sized from the height of one line of text.
 * _measure computes and stores two radii and returns them swapped when the orientation is
 * horizontal. _layout builds a rotated rectangle centred on the given rectangle, flips it, and
 * rotates it for horizontal legends. RenderContent fills and strokes the resulting corners in the
 * icon color. _layout relies on the radii stored by _measure, and nothing is drawn until _layout
 * has built the shape.
 */
using System.Collections.Generic;
using GrapeCity.DataVisualization.Chart;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class RadialShapeView : LegendItemViewBase
    {
        private double _radiusX;

        private double _radiusY;

        private RotatedRectangle _polarCoordinateCalculator;

        public RadialShapeView(ILegendView view) : base(view)
        {
        }

        public override IMeasureInfo _measure(IRenderSurface c, ISize available)
        {
            c.beginTransform();
            StyleBuilder._applyAllStyle(c, BuildTextStyle());
            // Measuring an empty string still gives the line height of the applied text style, and
            // that height scales the icon.
            double height = c.measureSingleLineString("").height;
            c.restoreTransform();
            Orientation orientaion = GetOwnerView()._orientation();
            double radiusX = height * ChartDataLoader.GetDoubleValue(129) * ChartDataLoader.GetDoubleValue(28);
            double radius = height * ChartDataLoader.GetDoubleValue(31);
            _radiusX = radiusX;
            _radiusY = radius;
            // A vertical legend keeps _radiusX as the width; a horizontal one swaps the two
            // extents to match the rotated shape.
            if (orientaion == Orientation.Vertical)
            {
                return new MeasureResult(new RegionSize(_radiusX, _radiusY));
            }
            return new MeasureResult(new RegionSize(_radiusY, _radiusX));
        }

        public override void _layout(IRectangle c)
        {
            // The bottom width is _radiusX and the top width is _radiusX divided by the same
            // factor used in _measure, so the two edges differ unless that factor is one. At 90
            // degrees both edges start at the same left.
            RotatedRectangle gCPolarCoordinateCalculator = RotatedRectangle.FromCenter(c.center, _radiusX, _radiusX / ChartDataLoader.GetDoubleValue(28), _radiusY, 90.0);
            // _inverse swaps the top and bottom x values, which moves the edge of width _radiusX
            // to the top.
            _polarCoordinateCalculator = gCPolarCoordinateCalculator._inverse();
            if (GetOwnerView()._orientation() == Orientation.Horizontal)
            {
                _polarCoordinateCalculator._rotate(ChartDataLoader.GetDoubleValue(91));
            }
        }

        protected override void RenderContent(IRenderSurface c, IRenderState state)
        {
            // Skips drawing until _layout has built the shape.
            if (_polarCoordinateCalculator == null)
            {
                return;
            }
            c.beginTransform();
            double? none = null;
            // An empty style is built and then given the icon color for both fill and stroke.
            IStyle2 style = StyleBuilder._buildStyle(none, null, none, null, none, null, null);
            IColor color = GetIconColor();
            style.Fill = color;
            style.stroke = color;
            StyleBuilder._applyStyle(c, style);
            List<IPoint> points = _polarCoordinateCalculator._points();
            List<double> xs = ArrayExtensions.Map<double, IPoint>(points, p => p.X);
            List<double> ys = ArrayExtensions.Map<double, IPoint>(points, p => p.Y);
            c.drawPolygon(xs, ys, null, null);
            c.restoreTransform();
        }
    }
}
