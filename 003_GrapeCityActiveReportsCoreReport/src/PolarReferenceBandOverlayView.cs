/*
 * Draws a reference band on a polar chart as a donut segment. LayoutContent converts the band's
 * start and end, and the other axis's minimum and maximum, through the axis scale models. From the
 * band's axis option and whether the axes are swapped, it decides which pair are angles and which
 * are radii, and stores them in four fields. RenderContent then styles the surface, turns the
 * sweep into a positive span and passes the larger radius first to drawDonut around the plot
 * view's centre.
 */
using GrapeCity.ActiveReports.Core.ReportItems.Chart.Def;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class PolarReferenceBandOverlayView : ReferenceBandOverlayViewBase
    {
        /// <summary>
        /// Written only by LayoutContent and read by RenderContent; the two radii may be stored in
        /// either order.
        /// </summary>
        private double start;
        private double end;
        private double innerRadius;
        private double outerRadius;

        public PolarReferenceBandOverlayView(
            IReferenceBandOverlay overlay,
            GroupView groupView)
            : base(overlay, groupView)
        {
        }

        /// <summary>
        /// The four fields hold either angles or radii, depending on the band's axis and on _isSwapedAxes().
        /// If any scale value is null, they fall back to 0, and RenderContent then skips the band
        /// because the sweep is 0.
        /// </summary>
        protected override void LayoutContent(IRenderSurface context, IRenderState state)
        {
            double _start = _cartesianReferenceBandOverlayView()._start();
            double _end = _cartesianReferenceBandOverlayView().End();

            // Returns before the fields are written, so they keep whatever an earlier layout
            // stored, or 0 if none ran.
            if (double.IsNaN(_start) || double.IsNaN(_end))
            {
                return;
            }

            var _strAngle = (double)0;
            var _endAngle = (double)0;
            var _inR = (double)0;
            var _outR = (double)0;

            var _groupView = ChartHost._getCartesianGroupView();
            var _option = _cartesianReferenceBandOverlayView()._referenceBandOverlayDefinition()._getReferenceBandOverlayOption();

            var _horizontalAxisView = _groupView._horizontalAxisView();
            var _verticalAxisView = _groupView._verticalAxisView();

            // align direction is H 
            if (_option.axis == GrapeCity.DataVisualization.Options.AxisType.horizontal)
            {
                // Band values map through the vertical scale into the two angles. The horizontal
                // scale's maximum is stored as the inner radius and its minimum as the outer one;
                // RenderContent orders them again before drawing.
                if (_isSwapedAxes())
                {
                    var _sCoordinates = _verticalAxisView._scaleModel._value(_start);
                    var _eCoordinates = _verticalAxisView._scaleModel._value(_end);
                    var _minm = _horizontalAxisView._scaleModel._value(_horizontalAxisView._scaleModel._minimum);
                    var _mum = _horizontalAxisView._scaleModel._value(_horizontalAxisView._scaleModel._maximum);

                    if (_sCoordinates != null && _eCoordinates != null && _minm != null && _mum != null)
                    {
                        _strAngle = _sCoordinates.Value;
                        _endAngle = _eCoordinates.Value;
                        _inR = _mum.Value;
                        _outR = _minm.Value;
                    }
                }
                else
                {
                    // Band start and end become the radii through the horizontal scale, and the
                    // full vertical range becomes the angle span.
                    var _sCoordinates = _horizontalAxisView._scaleModel._value(_start);
                    var _eCoordinates = _horizontalAxisView._scaleModel._value(_end);
                    var _minm = _verticalAxisView._scaleModel._value(_verticalAxisView._scaleModel._minimum);
                    var _mum = _verticalAxisView._scaleModel._value(_verticalAxisView._scaleModel._maximum);

                    if (_sCoordinates != null && _eCoordinates != null && _minm != null && _mum != null)
                    {
                        _outR = _eCoordinates.Value;
                        _inR = _sCoordinates.Value;
                        _strAngle = _minm.Value;
                        _endAngle = _mum.Value;
                    }
                }
            }
            // align direction is V
            else
            {
                // A swapped vertical band is a full ring from 0 to TwoPi between the radii of the
                // band's start and end, so no minimum or maximum lookup is needed.
                if (_isSwapedAxes())
                {
                    var _sCoordinates = _horizontalAxisView._scaleModel._value(_start);
                    var _eCoordinates = _horizontalAxisView._scaleModel._value(_end);

                    if (_sCoordinates != null && _eCoordinates != null)
                    {
                        _strAngle = 0;
                        _endAngle = MathHelpers.TwoPi;
                        _inR = _eCoordinates.Value;
                        _outR = _sCoordinates.Value;
                    }
                }
                else
                {
                    // Band start and end become angles through the vertical scale, and the
                    // horizontal minimum and maximum become the radii.
                    var _sCoordinates = _verticalAxisView._scaleModel._value(_start);
                    var _eCoordinates = _verticalAxisView._scaleModel._value(_end);
                    var _minm = _horizontalAxisView._scaleModel._value(_horizontalAxisView._scaleModel._minimum);
                    var _mum = _horizontalAxisView._scaleModel._value(_horizontalAxisView._scaleModel._maximum);

                    if (_sCoordinates != null && _eCoordinates != null && _minm != null && _mum != null)
                    {
                        _outR = _mum.Value;
                        _inR = _minm.Value;
                        _strAngle = _sCoordinates.Value;
                        _endAngle = _eCoordinates.Value;
                    }
                }

            }

            // All four fields are written together, so a failed lookup leaves 0 in every one.
            start = _strAngle;
            end = _endAngle;
            innerRadius = _inR;
            outerRadius = _outR;
        }

        protected override void RenderContent(IRenderSurface context, IRenderState state)
        {
            context.beginTransform();

            // A null style value leaves the surface's current setting in place.
            var fillOpacity = GetFillOpacity();
            var fill = GetFillColor();
            var strokeOpacity = GetStrokeOpacity();
            var stroke = GetStrokeColor();
            var strokeWidth = GetStrokeWidth();
            var strokeDasharray = GetStrokeDasharray();

            if (fillOpacity != null)
            {
                context.fillOpacity = fillOpacity;
            }

            if (fill != null)
            {
                context.Fill = fill;
            }

            if (strokeOpacity != null)
            {
                context.strokeOpacity = strokeOpacity;
            }

            if (stroke != null)
            {
                context.stroke = stroke;
            }

            if (strokeWidth != null)
            {
                context.strokeWidth = strokeWidth;
            }

            if (strokeDasharray != null)
            {
                context.strokeDasharray = strokeDasharray;
            }

            // The centre comes from the plot view, not from the group view used during layout.
            var _plotView = _cartesianReferenceBandOverlayView()._getCartesianPlotView();

            var _cx = _plotView._getCenter().x;
            var _cy = _plotView._getCenter().y;

            // Only the size of the sweep is used. It starts at the smaller of start and end, so
            // the arc always runs in the positive direction across the band.
            var _drawAngle = end - start;
            var _startAngle = start;

            // Example: start 1.5 and end 0.5 give a sweep of -1, which becomes 1 drawn from 0.5.
            if (_drawAngle < 0)
            {
                _drawAngle = -_drawAngle;
                _startAngle = end;
            }

            if (_drawAngle != 0)
            {
                // drawDonut always receives the larger radius first; equal radii take the else
                // branch, with both radius arguments the same.
                if (innerRadius < outerRadius)
                {
                    context.drawDonut(
                        _cx,
                        _cy,
                        outerRadius,
                        innerRadius,
                        _startAngle,
                        _drawAngle,
                        null,
                        null);
                }
                else
                {
                    context.drawDonut(
                        _cx,
                        _cy,
                        innerRadius,
                        outerRadius,
                        _startAngle,
                        _drawAngle,
                        null,
                        null);
                }
            }

            context.restoreTransform();
        }
    }
}
