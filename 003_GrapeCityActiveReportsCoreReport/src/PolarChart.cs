/*
 * Lays out, clips and draws data labels for chart points. PieLabelClipper lays its label out and
 * then skips drawing when the point's value lies outside the y-axis scale and no corner of the
 * label reaches the clip rectangle. PieConnectedLabel places a donut-slice label at the middle of
 * the ring, on the outer edge or outside the circle. It pulls outside labels back inside the data
 * labels rectangle, records the connecting line's ends in _startPoint and _endPoint, and draws
 * that line as a polyline when linePoints holds two or more points. Both rectangle builders rotate
 * the label by _rotateAngle, so that angle must be set before layout.
 */
using System.Collections.Generic;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;
using StylePosition = GrapeCity.DataVisualization.Options.LinePosition;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Label for line-type points that only adds a visibility check in front of the base drawing.
    /// </summary>
    internal class PieLabelClipper : LabelLayoutBase<IBaseLinePointView>
    {
        public PieLabelClipper(IBaseLinePointView chartModel, ITextHolder theme, DataLabelOptions2 owner) : base(chartModel, theme, owner)
        {
        }

        /// <summary>
        /// Draws through the base unless the label's value is out of scale and every corner of its
        /// rotated rectangle lies outside the clip rectangle.
        /// </summary>
        protected override void RenderContent(IRenderSurface canvas, IRenderState state)
        {
            // Layout runs first because the corner test below reads _rotatedRectangle(), which
            // depends on it.
            _layout(canvas, null, new ChartElementState());

            // Stays true for range points, for points with no display value and for values inside
            // the y-axis scale.
            bool alwaysRender = true;
            IAxisView yAxisView = pointView._getCartesianSeriesView()._getCartesianGroupView()._yAxisView();

            // Range points skip the scale check, so their labels are not clipped by it.
            if (!pointView._isRangePointView())
            {
                IPreviousValue displayValue = pointView._getDisplayValue();
                if (displayValue != null)
                {
                    double? value = displayValue.value;
                    double? maximum = yAxisView._scaleModel._maximum;
                    double? minimum = yAxisView._scaleModel._minimum;

                    // GetValueOrDefault turns a null value, maximum or minimum into 0. For
                    // example, value 120 with scale 0 to 100 clears alwaysRender, and so does
                    // value -5.
                    if (value.GetValueOrDefault() > maximum.GetValueOrDefault() ||
                        value.GetValueOrDefault() < minimum.GetValueOrDefault())
                    {
                        alwaysRender = false;
                    }
                }
            }

            IRectangle clipRectangle = state._dataLabelClipRectangle;
            RotatedShape rectangle = _rotatedRectangle();

            // A missing clip rectangle always draws; otherwise one corner inside the rectangle is
            // enough, so a partly visible label is kept whole.
            if (clipRectangle == null || alwaysRender ||
                clipRectangle.contains(rectangle.leftTop) ||
                clipRectangle.contains(rectangle.leftBottom) ||
                clipRectangle.contains(rectangle.rightTop) ||
                clipRectangle.contains(rectangle.rightBottom))
            {
                base.RenderContent(canvas, state);
            }
        }
    }

    /// <summary>
    /// Donut and pie slice label that computes its own position and connecting line from the
    /// slice's centre, radii, start angle and sweep.
    /// </summary>
    internal class PieConnectedLabel : LabelPositioner<IDonutBarPointView>, IRadialLabelView, IPointLabelView, ILabelView, IOverlappable, IShapeView, IView, IInterfaceQuery, IElementView, IChartBinding
    {
        /// <summary>
        /// Rotation applied to the label rectangle in the edge and outside layouts; it starts at 0
        /// and is independent of the slice angle.
        /// </summary>
        private double _rotateAngle;

        /// <summary>
        /// Optional bend points for the connecting line; with two or more points they replace the
        /// base straight line.
        /// </summary>
        private List<IPoint> _linePoints;

        public List<IPoint> linePoints
        {
            get { return _linePoints; }
            set { _linePoints = value; }
        }

        public PieConnectedLabel(IDonutBarPointView chartModel, ITextHolder theme, DataLabelOptions2 owner) : base(chartModel, theme, owner)
        {
            linePoints = new List<IPoint>();
            _rotateAngle = 0;
        }


        /// <summary>
        /// Returns 0 when there is no connecting line style or it has no stroke width.
        /// </summary>
        public double getConnectingLineWidth()
        {
            var line = __option.connectingLineStyle;
            if (line == null || !line.strokeWidth.HasValue)
            {
                return 0;
            }
            return line.strokeWidth.Value;
        }

        public double _getRotateAngle()
        {
            return this._rotateAngle;
        }

        /// <summary>
        /// Calling this with null throws, because Value is read without a check.
        /// </summary>
        public void _setRotateAngle(double? rotateAngle)
        {
            this._rotateAngle = rotateAngle.Value;
        }

        /// <summary>
        /// Only Auto is resolved; any other position is returned unchanged. A null offset counts as
        /// 0, and the anchor point sits at the donut shape radius plus that offset along the angle,
        /// which ComputeLabelPosition then turns into a concrete position.
        /// </summary>
        private TextPosition ResolveTextPosition(TextPosition textPosition, IPoint center, double angle, double radius, ISize size, double? offset)
        {
            if (textPosition != TextPosition.Auto)
            {
                return textPosition;
            }

            if (!offset.HasValue)
            {
                offset = 0;
            }

            var pointView = _getPointView() as IDonutBarPointView;

            // The radius comes from the point view's donut shape info, not from the radius
            // argument, which is only passed on to ComputeLabelPosition.
            double r = pointView._calculateDonutShapeInfo(pointView._getCenter().X, pointView._getCenter().Y,
                pointView._getRadius(), pointView._getInnerRadius(), pointView._getStartAngle(),
                pointView._getSweep()).radius;

            double x = center.X + MathHelper.cos(angle) * (r + offset.Value);
            double y = center.Y + MathHelper.sin(angle) * (r + offset.Value);
            return ComputeLabelPosition(x, y, center, radius, angle, size);
        }

        /// <summary>
        /// Center and Auto both place the label halfway along the radius and rotate it by the slice
        /// angle; Edge and Outside use their own builders; any other position throws
        /// ChartFormatException.
        /// </summary>
        public RotatedShape getDefaultLabelRectangle(TextPosition textPosition, IPoint center, double angle, double radius,
            ISize size)
        {
            if (textPosition == TextPosition.Center || textPosition == TextPosition.Auto)
            {
                // Example: a centre at (100,100) with angle 0 and radius 80 gives a label centred
                // at (140,100).
                var centerOflabel = radius / 2;
                return new RotatedShape(center.X + centerOflabel * MathHelper.cos(angle),
                    center.Y + centerOflabel * MathHelper.sin(angle), size.width, size.height, angle);
            }

            if (textPosition == TextPosition.Edge)
            {
                return GetEdgeLabelRectangle(center, angle, radius, size);
            }

            if (textPosition == TextPosition.Outside)
            {
                // The point is a fresh object, so the clamp-in-place done by the outside builder
                // does not reach any caller's point.
                return _getOutsideLabelRectangleByPoint(new Point2D(center.X + MathHelper.cos(angle) * radius, center.Y + MathHelper.sin(angle) * radius), center, size, true);
            }

            throw new ChartFormatException(ErrorCode.UnexpectedTextPosition, textPosition);
        }

        /// <summary>
        /// Puts the label just inside the edge point at radius along the angle, shifting its centre
        /// toward the pie centre by half the rotated bounding box on each axis where the edge point
        /// differs from the centre.
        /// </summary>
        private RotatedShape GetEdgeLabelRectangle(IPoint center, double angle, double radius, ISize size)
        {
            RotatedShape o;

            double sin = MathHelper.sin(angle);
            double cX = center.X;
            double cY = center.Y;
            double cos = MathHelper.cos(angle);

            double w = size.width;
            double h = size.height;
            double startAngle = _getRotateAngle();

            // Building the shape at the origin only serves to get the bounding size of the label
            // rotated by _rotateAngle.
            o = new RotatedShape(0, 0, w, h, startAngle);
            ISize boundSize = o.getBoundRectangle().Size;
            double seg = boundSize.width / 2;
            double og = boundSize.height / 2;

            IPoint edgePoint = new Point2D(cX + cos * radius, cY + sin * radius);
            double x = edgePoint.X;
            double y = edgePoint.Y;

            // Example: centre (100,100), angle 0 and radius 50 give an edge point of (150,100); x
            // is greater and y equal, so with a bounding width of 40 the label centre is
            // (130,100).
            if (x > cX)
            {
                if (y > cY)
                {
                    o = new RotatedShape(x - seg, y - og, w, h, startAngle);
                }
                else if (y < cY)
                {
                    o = new RotatedShape(x - seg, y + og, w, h, startAngle);
                }
                else
                {
                    o = new RotatedShape(x - seg, y, w, h, startAngle);
                }
            }
            else if (x < cX)
            {
                if (y > cY)
                {
                    o = new RotatedShape(x + seg, y - og, w, h, startAngle);
                }
                else if (y < cY)
                {
                    o = new RotatedShape(x + seg, y + og, w, h, startAngle);
                }
                else
                {
                    o = new RotatedShape(x + seg, y, w, h, startAngle);
                }
            }
            else if (y > cY)
            {
                o = new RotatedShape(x, y - og, w, h, startAngle);
            }
            else if (y < cY)
            {
                o = new RotatedShape(x, y + og, w, h, startAngle);
            }
            else
            {
                o = new RotatedShape(x, y, w, h, startAngle);
            }

            return o;
        }

        /// <summary>
        /// Makes sure the label does not exceed the data labels area.
        /// </summary>
        public RotatedShape _getOutsideLabelRectangleByPoint(IPoint point, IPoint center, ISize size, bool longerMode)
        {
            // The data labels rectangle of the layout view bounds outside labels; its right and
            // bottom are used as limits, not as a size.
            var chartAreaRect = _getPointView()._getPlotView()._getLayoutView()._dataLabelsRectangle();

            double startAngle = _getRotateAngle();
            var originWidth = size.width;
            var originHeight = size.height;
            var centerX = center.X;
            var centerY = center.Y;

            // w and h are the bounding size after rotation by _rotateAngle, while the shapes built
            // below keep the unrotated size.
            var originLabel = new RotatedShape(0, 0, originWidth, originHeight, startAngle);

            var w = originLabel.getBoundRectangle().Size.width;
            var h = originLabel.getBoundRectangle().Size.height;
            var seg = w / 2;
            var og = h / 2;

            var rcCX = point.X;
            var rcCY = point.Y;

            var dwidth = chartAreaRect.right;
            var dHeight = chartAreaRect.bottom;
            var dleft = chartAreaRect.left;
            var dtop = chartAreaRect.top;

            // The label grows away from the pie centre on each axis: to the right of the point
            // when it lies right of the centre, below it when it lies below, and centred on an
            // axis where the point equals the centre.
            if (rcCX > centerX)

            {
                // In longerMode each clamp keeps the full bounding box inside the rectangle.
                // Example: centre (100,100), point (180,140), w 40, h 20, right 200, bottom 150
                // give rcCX 160 and rcCY 130, so the label is centred at (180,140) with its box
                // ending exactly at 200 and 150.
                if (longerMode && rcCX + w > dwidth)
                {
                    rcCX = dwidth - w;
                }

                if (rcCY > centerY)
                {
                    if (longerMode && rcCY + h > dHeight)
                    {
                        rcCY = dHeight - h;
                    }

                    originLabel = new RotatedShape(rcCX + seg, rcCY + og, originWidth, originHeight, startAngle);
                }
                else if (rcCY < centerY)
                {
                    if (longerMode && rcCY - h < dtop)
                    {
                        rcCY = dtop + h;
                    }

                    originLabel = new RotatedShape(rcCX + seg, rcCY - og, originWidth, originHeight, startAngle);
                }
                else
                {
                    originLabel = new RotatedShape(rcCX + seg, rcCY, originWidth, originHeight, startAngle);
                }
            }
            else if (rcCX < centerX)
            {
                if (longerMode && rcCX - w < dleft)
                {
                    rcCX = dleft + w;
                }

                if (rcCY > centerY)
                {
                    if (longerMode && rcCY + h > dHeight)
                    {
                        rcCY = dHeight - h;
                    }

                    originLabel = new RotatedShape(rcCX - seg, rcCY + og, originWidth, originHeight, startAngle);
                }
                else if (rcCY < centerY)
                {
                    if (longerMode && rcCY - h < dtop)
                    {
                        rcCY = dtop + h;
                    }

                    originLabel = new RotatedShape(rcCX - seg, rcCY - og, originWidth, originHeight, startAngle);
                }
                else
                {
                    originLabel = new RotatedShape(rcCX - seg, rcCY, originWidth, originHeight, startAngle);
                }
            }
            else
            {
                if (rcCY > centerY)
                {
                    if (longerMode && rcCY + h > dHeight)
                    {
                        rcCY = dHeight - h;
                    }

                    originLabel = new RotatedShape(rcCX, rcCY + og, originWidth, originHeight, startAngle);
                }
                else if (rcCY < centerY)
                {
                    if (longerMode && rcCY - h < dtop)
                    {
                        rcCY = dtop + h;
                    }

                    originLabel = new RotatedShape(rcCX, rcCY - og, originWidth, originHeight, startAngle);
                }
                else
                {
                    originLabel = new RotatedShape(rcCX, rcCY, originWidth, originHeight, startAngle);
                }
            }

            // The passed point is moved to the clamped position, so a caller holding it, as
            // LayoutText does with endPoint, sees the adjusted line end.
            if (longerMode)
            {
                point.X = rcCX;
                point.Y = rcCY;
            }

            return originLabel;
        }

        /// <summary>
        /// Draws nothing without a connecting line style; a null or one-point linePoints falls back
        /// to the base line.
        /// </summary>
        protected override void RenderConnectingLine(IRenderSurface renderer, IRenderState state)
        {
            if (__option.connectingLineStyle == null)
            {
                return;
            }

            var points = linePoints;

            if (points != null)
            {
                if (points.Count <= 1)
                {
                    base.RenderConnectingLine(renderer, state);
                    return;
                }

                // The polyline passes through every point in list order, with the line style
                // applied between beginTransform and restoreTransform.
                renderer.beginTransform();
                ApplyConnectingLineStyle(renderer);
                renderer.drawLines(ArrayExtensions.Map(points, x => x.X), ArrayExtensions.Map(points, x => x.Y), null, null);
                renderer.restoreTransform();
            }
            else
            {
                base.RenderConnectingLine(renderer, state);
            }
        }

        /// <summary>
        /// When a size is given, the base layout is used; otherwise the label is measured, placed
        /// by text position around the donut and the connecting line ends are stored.
        /// </summary>
        protected override void LayoutText(IRenderSurface canvas, IRectangle availiableSize, IRenderState state)
        {
            if (availiableSize != null)
            {
                base.LayoutText(canvas, availiableSize, state);
                return;
            }

            ICartesianGroupView groupView = pointView._getCartesianSeriesView()._getCartesianGroupView();

            // real size of the label
            ISize resultSize = _measure(canvas, new RegionSize(maxWidth, ChartDataLoader.GetDoubleValue(39))).Size;
            double? offset = __option.offset;
            IPoint startPoint = null; // end point of the connecting line
            IPoint endPoint = null; // the start point of the label
            var textPosition = _position();

            var donutCenter = pointView._getCenter();
            // The slice's mid angle, e.g. start 30 and sweep 60 give 60.
            var meanAngle = pointView._getStartAngle() + pointView._getSweep() / 2;

            if (textPosition == TextPosition.Center) // Render the label in the middle of the slice
            {
                // Halfway through the ring, e.g. inner radius 20 and radius 100 give 60.
                var meanDonutRadius =
                    pointView._getInnerRadius() + (pointView._getRadius() - pointView._getInnerRadius()) / 2;

                startPoint = pointView._getPointCoordOnDonutShape(meanAngle, meanDonutRadius);
                // In the centre case both line ends are the same point; clone keeps them as
                // separate objects.
                endPoint = startPoint.clone();

                _setTextLocation(new Point2D(endPoint.X, endPoint.Y));
                _setTextAngle(meanAngle);
                _textView()._layout(canvas, new Rectangle(endPoint.X - resultSize.width / 2,
                    endPoint.Y - resultSize.height / 2, resultSize.width, resultSize.height), state);
            }
            else // Render the label on the slice edge or outside the circle
            {
                var pointRadius = pointView._getRadius();

                startPoint = pointView._getPointCoordOnDonutShape(meanAngle, pointRadius);

                // Auto is resolved here with the vertical axis radius for the mid angle; a null
                // radius throws on Value.
                if (textPosition == TextPosition.Auto)
                {
                    double? axisRadius = GetRadius(groupView._verticalAxisView() as IRadialAxisLayout, meanAngle);
                    textPosition = ResolveTextPosition(textPosition, donutCenter, meanAngle, axisRadius.Value, resultSize, offset);
                }

                // After resolution, any position other than Edge, including Outside, takes the
                // outside branch below.
                if (textPosition == TextPosition.Edge)
                {
                    if (offset.HasValue)
                    {
                        // For Edge a positive offset moves the line end and label inward from the
                        // outer radius.
                        pointRadius -= offset.Value;
                    }

                    endPoint = pointView._getPointCoordOnDonutShape(meanAngle, pointRadius); //Endpoint of the line
                    var rotatedRectangle = GetEdgeLabelRectangle(donutCenter, meanAngle, pointRadius, resultSize);
                    _setTextAngle(rotatedRectangle.angle);
                    _setTextLocation(rotatedRectangle.center);
                    _textView()._layout(canvas, new Rectangle(rotatedRectangle.center.X - resultSize.width / 2,
                            rotatedRectangle.center.Y - resultSize.height / 2, resultSize.width,
                            resultSize.height), state);
                }
                else
                {
                    if (offset.HasValue)
                    {
                        // For the other positions a positive offset pushes them outward.
                        pointRadius += offset.Value;
                    }

                    endPoint = pointView._getPointCoordOnDonutShape(meanAngle, pointRadius);

                    // longerMode is on, so endPoint itself may be moved inside the data labels
                    // rectangle before it becomes the line end.
                    var rotatedRectangle = _getOutsideLabelRectangleByPoint(endPoint, donutCenter, resultSize, true);

                    _setTextAngle(rotatedRectangle.angle);
                    _setTextLocation(rotatedRectangle.center);
                    _textView()._layout(canvas,
                        new Rectangle(rotatedRectangle.center.X - resultSize.width / 2,
                            rotatedRectangle.center.Y - resultSize.height / 2, resultSize.width,
                            resultSize.height), state);
                }
            }

            // With an Inside line position the line starts from the middle of the ring instead of
            // the outer edge point.
            if (_linePosition() == StylePosition.Inside)
            {
                var meanDonutRadiusInPie = pointView._getInnerRadius() +
                                           (pointView._getRadius() - pointView._getInnerRadius()) / 2;
                _startPoint = pointView._getPointCoordOnDonutShape(meanAngle, meanDonutRadiusInPie);
            }
            else
            {
                _startPoint = startPoint;
            }

            // For outside labels this is the possibly clamped endPoint from the call above.
            _endPoint = endPoint;
        }
    }
}
