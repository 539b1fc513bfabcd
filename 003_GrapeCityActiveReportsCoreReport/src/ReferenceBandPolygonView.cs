/*
 * Turns a reference band overlay into a four-corner polygon during layout and draws it during
 * rendering. LayoutContent reads the band's start and end values and maps them through one axis's
 * scale model. It pairs them with the other axis's full value range, mapped through that axis's
 * scale, and stores the corners in PolygonXs and PolygonYs. RenderContent applies the overlay's
 * fill and stroke settings to the canvas between beginTransform and restoreTransform, then draws
 * those stored lists. Layout therefore has to run before rendering for the drawn polygon to match
 * the current band.
 */
using System.Collections.Generic;
using System.Linq;
using GrapeCity.ActiveReports.Core.Rendering;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Defines rendering of a reference band as a polygon.
    /// </summary>
    internal class ReferenceBandPolygonView : ReferenceBandOverlayViewBase
    {
        /// <summary>
        /// Points to render on the x-axis.
        /// </summary>
        protected List<double> PolygonXs;

        /// <summary>
        /// Points to render on the y-axis.
        /// </summary>
        protected List<double> PolygonYs;

        /// <summary>
        /// Initializes a new instance of the <see cref="ReferenceBandPolygonView"/>.
        /// </summary>
        /// <param name="cartesianDeltaReferenceBandOverlayView">The <see cref="IReferenceBandOverlay"/> to render.</param>
        /// <param name="dataPointPresenter">The <see cref="GroupView"/>.</param>
        public ReferenceBandPolygonView(IReferenceBandOverlay cartesianDeltaReferenceBandOverlayView, GroupView dataPointPresenter) : base(cartesianDeltaReferenceBandOverlayView, dataPointPresenter)
        {
        }
        
        
        /// <summary>
        /// Implements framework defined service method. Used to measure chart layout.
        /// </summary>
        protected override void LayoutContent(IRenderSurface measureCanvas, IRenderState measureContext)
        {
            // For bands construct data points.
            // Bands could range from -inf to +inf, hence Infinity should be first limited by chart boundaries.

            double startValue = _cartesianReferenceBandOverlayView()._start();
            double endValue = _cartesianReferenceBandOverlayView().End();

            // If either is NaN, just skip the rendering.
            if (double.IsNaN(startValue) || double.IsNaN(endValue))
            {
                // Returning here leaves PolygonXs and PolygonYs holding whatever an earlier layout
                // stored; they are not cleared.
                return;
            }


            // The series starts empty, and corners are appended only when all four mapped
            // coordinates have values. If any mapping yields null, the stored polygon ends up with
            // zero points.
            IPointSeries points = new PointSeries2(new List<double>(), new List<double>());

            // The group view supplies both axes, whose scale models turn data values into the
            // coordinates stored in the polygon.
            ICartesianGroupView cartesianGroupView = ChartHost._getCartesianGroupView();

            // Only the option's axis field is used; it picks the outer branch below.
            ReferenceBandOption option =
                _cartesianReferenceBandOverlayView()._referenceBandOverlayDefinition()
                    ._getReferenceBandOverlayOption();

            // The horizontal axis is named the category axis and the vertical one the value axis,
            // and these roles do not change with the swap check below.
            IAxisView categoryAxisView = cartesianGroupView._horizontalAxisView();

            IAxisView valueAxisView = cartesianGroupView._verticalAxisView();

            // Combined with _isSwapedAxes this gives four cases. Two of them produce a horizontal
            // strip and two a vertical strip, depending on which axis the band bounds are mapped
            // through.
            if (option.axis == GrapeCity.DataVisualization.Options.AxisType.Y)
            {
                // Coordinates of a band are calculated depending on how a chart group is configured.
                // Possible variations:
                // 1) y-axis is scale.
                // 1.1) x-axis is segmented
                // 1.2) x-axis is not segmented
                // 2) y-axis is not scale
                // 2.1) x-axis is segmented.
                // 2.2) x-axis is not segmented.

                if (_isSwapedAxes())
                {
                    // The band bounds are mapped through the vertical axis here and are written
                    // into Ys, so the strip is horizontal.
                    double? xStart = valueAxisView._scaleModel._value(startValue);
                    double? xEnd = valueAxisView._scaleModel._value(endValue);

                    // The other dimension takes the horizontal scale's whole value range, so the
                    // strip stretches from its minimum to its maximum.
                    IScaleRange categoryScaleValueRange = categoryAxisView._scaleModel._scale._valueRange();


                    double? yStart = categoryAxisView._scaleModel._value(categoryScaleValueRange.MinValue);
                    double? yEnd = categoryAxisView._scaleModel._value(categoryScaleValueRange.MaxValue);

                    // The corners run (hStart,vStart), (hEnd,vStart), (hEnd,vEnd), (hStart,vEnd),
                    // which traces the rectangle edge by edge rather than crossing it.
                    if (xStart.HasValue && xEnd.HasValue && yStart.HasValue && yEnd.HasValue)
                    {
                        // 1.1
                        // First point.
                        points.Xs.Add(yStart.Value);
                        points.Ys.Add(xStart.Value);

                        // Second point.
                        points.Xs.Add(yEnd.Value);
                        points.Ys.Add(xStart.Value);

                        // Third point.
                        points.Xs.Add(yEnd.Value);
                        points.Ys.Add(xEnd.Value);

                        // Fourth point.
                        points.Xs.Add(yStart.Value);
                        points.Ys.Add(xEnd.Value);
                    }
                }
                else
                {
                    // 1.2
                    double? xStart = categoryAxisView._scaleModel._value(startValue);
                    // The bounds are mapped through the horizontal axis and become Xs, while the
                    // vertical axis's full range supplies Ys, giving a vertical strip.
                    double? xEnd = categoryAxisView._scaleModel._value(endValue);

                    IScaleRange categoryScaleValueRange = valueAxisView._scaleModel._scale._valueRange();
                    double? yStart = valueAxisView._scaleModel._value(categoryScaleValueRange.MinValue);
                    double? yEnd = valueAxisView._scaleModel._value(categoryScaleValueRange.MaxValue);

                    // For example, if start and end map to 100 and 200 and the vertical range maps
                    // to 300 and 50, the corners are (100,300), (100,50), (200,50), (200,300).
                    if (xStart.HasValue && xEnd.HasValue && yStart.HasValue && yEnd.HasValue)
                    {
                        // First point.
                        points.Xs.Add(xStart.Value);
                        points.Ys.Add(yStart.Value);

                        // Second point.
                        points.Xs.Add(xStart.Value);
                        points.Ys.Add(yEnd.Value);

                        // Third point.
                        points.Xs.Add(xEnd.Value);
                        points.Ys.Add(yEnd.Value);

                        // Fourth point.
                        points.Xs.Add(xEnd.Value);
                        points.Ys.Add(yStart.Value);
                    }
                }
            }
            else
            {
                if (_isSwapedAxes())
                {
                    // 2.1
                    double? yStart = categoryAxisView._scaleModel._value(startValue);
                    // Despite the y prefix, these bounds come from the horizontal axis and are
                    // written into Xs below.
                    double? yEnd = categoryAxisView._scaleModel._value(endValue);


                    IScaleRange categoryScaleValueRange = valueAxisView._scaleModel._scale._valueRange();
                    double? xStart = valueAxisView._scaleModel._value(categoryScaleValueRange.MinValue);
                    double? xEnd = valueAxisView._scaleModel._value(categoryScaleValueRange.MaxValue);

                    // The vertical full range goes into Ys and the band bounds into Xs, so this
                    // case yields a vertical strip like the non-swapped Y case.
                    if (xStart.HasValue && xEnd.HasValue && yStart.HasValue && yEnd.HasValue)
                    {
                        // First point.
                        points.Xs.Add(yStart.Value);
                        points.Ys.Add(xStart.Value);

                        // Second point.
                        points.Xs.Add(yStart.Value);
                        points.Ys.Add(xEnd.Value);

                        // Third point.
                        points.Xs.Add(yEnd.Value);
                        points.Ys.Add(xEnd.Value);

                        // Fourth point.
                        points.Xs.Add(yEnd.Value);
                        points.Ys.Add(xStart.Value);
                    }
                }
                else
                {
                    // 2.2
                    double? xStart = valueAxisView._scaleModel._value(startValue);
                    // The bounds are mapped through the vertical axis and written into Ys, and the
                    // horizontal full range fills Xs. The result is a horizontal strip like the
                    // swapped Y case.
                    double? xEnd = valueAxisView._scaleModel._value(endValue);

                    IScaleRange categoryScaleValueRange = categoryAxisView._scaleModel._scale._valueRange();
                    double? yStart = categoryAxisView._scaleModel._value(categoryScaleValueRange.MinValue);
                    double? yEnd = categoryAxisView._scaleModel._value(categoryScaleValueRange.MaxValue);

                    if (xStart.HasValue && xEnd.HasValue && yStart.HasValue && yEnd.HasValue)
                    {
                        // First point.
                        points.Xs.Add(yStart.Value);
                        points.Ys.Add(xStart.Value);

                        // Second point.
                        points.Xs.Add(yEnd.Value);
                        points.Ys.Add(xStart.Value);

                        // Third point.
                        points.Xs.Add(yEnd.Value);
                        points.Ys.Add(xEnd.Value);

                        // Fourth point.
                        points.Xs.Add(yStart.Value);
                        points.Ys.Add(xEnd.Value);
                    }
                }
            }

            // These lists replace the stored polygon even when they are empty; RenderContent reads
            // them later.
            PolygonXs = points.Xs;
            PolygonYs = points.Ys;
        }
        
        /// <summary>
        /// Draws the polygon produced by the most recent LayoutContent call, using the overlay's
        /// style settings.
        /// </summary>
        protected override void RenderContent(IRenderSurface canvas, IRenderState context)
        {
            // For now it is rectangle only.

            // Define graphics state.
            canvas.beginTransform();

            {
                // Each style value below is applied only when non-null, so a missing setting
                // leaves whatever the canvas already holds for that property.
                IColor fill = GetFillColor();

                double? fillOpacity = GetFillOpacity();

                // Despite its name, this holds the stroke dash pattern and is assigned to
                // strokeDasharray.
                string fillStyleToString = GetStrokeDasharray();

                IColor strokePaint = GetStrokeColor();

                double? strokeOpacity = GetStrokeOpacity();

                double? strokeWidth = GetStrokeWidth();

                // Opacity is set before colour, but each property is independent, so the order of
                // these assignments does not change the result.
                if(fillOpacity != null)
                    canvas.fillOpacity = fillOpacity;

                if(fill != null)
                    canvas.fill = fill;

                if(strokeOpacity != null)
                    canvas.strokeOpacity = strokeOpacity;

                if(strokePaint != null)
                    canvas.stroke = strokePaint;

                if(strokeWidth != null)
                    canvas.strokeWidth = strokeWidth;

                if(fillStyleToString != null)
                    canvas.strokeDasharray = fillStyleToString;

                // Render the band
                canvas.drawPolygon(PolygonXs, PolygonYs, null, null);
            }

            // Closes the state opened by beginTransform at the start of this method; the two calls
            // must stay paired around the drawing.
            canvas.restoreTransform();
        }
    }
}
