/*
 * Lays out and draws an axis of a circular chart, either as a ray out from the center (horizontal
 * orientation) or as a ring around it (any other orientation). The scale model's _value turns tick
 * values into distances along the ray or angles on the ring. __angles builds the list of angles
 * that the ring outline and the ring axis line use, and OtherAxisAngles gives the partner axis's
 * angles to the circular gridlines of a ray axis. On a ring, minor tick marks and minor spokes do
 * not sit on the circle but on the straight segment between the neighbouring major ticks, which
 * GetIntersection finds. _setOtherAxisView must be called before a ray axis builds its gridlines,
 * because OtherAxisAngles reads that axis's scale model.
 */
using System;
using System.Collections.Generic;
using GrapeCity.DataVisualization.Options;
using AxisOrientation = GrapeCity.DataVisualization.Chart.Orientation;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// _innerRadius is used throughout as a fraction of _radius, so the edge of the hole is always
    /// at _innerRadius * _radius and never at _innerRadius alone.
    /// </summary>
    class RadialAxisView : RadialAxis, IRadialAxisView, IRadialAxisLayout, IAxisView, IView, IInterfaceQuery, IIdentifiable, IAxisOptionModel, IElementView, IChartBinding, ITickValueBuilder
    {
        /// <summary>
        /// Partner axis whose tick angles are passed to this axis's circular gridlines; it stays
        /// null until _setOtherAxisView is called.
        /// </summary>
        IAxisView otherAxisView;
        public RadialAxisView(ICoordinateSystemView coordinateSystem, IAxisDefinition definition) : base(coordinateSystem, definition)
        {
        }
        public void _setOtherAxisView(IAxisView axisView)
        {
            this.otherAxisView = axisView;
        }
        /// <summary>
        /// Goes through __angles, so the minimum and maximum ends of the partner axis are included
        /// along with its ticks.
        /// </summary>
        protected List<double> OtherAxisAngles()
        {
            return this.__angles(this.otherAxisView);
        }
        /// <summary>
        /// Builds the outline of the axis band: a rotated rectangle for a ray axis, or a closed
        /// ring polygon for a ring axis.
        /// </summary>
        public override IShape _shape()
        {
            if (this.GetOrientation() == AxisOrientation.Horizontal)
            {
                // The rectangle spans from the hole edge to the rim. Its center sits at radius -
                // width/2 along the start angle and is moved sideways by half the label extent.
                // Example: radius 100 and inner fraction 0.4 give width 60 and a center 70 from
                // the chart center.
                double angle = this._startAngle();
                double width = (1 - this._innerRadius) * this._radius;
                double height = this.MeasureLabelExtent();
                double x = this.CenterX + MathHelper.cos(angle) * (this._radius - width / 2) + MathHelper.sin(angle) * height / 2;
                double y = this.CenterY + MathHelper.sin(angle) * (this._radius - width / 2) - MathHelper.cos(angle) * height / 2;
                return new RotatedShape(x, y, width, height, angle);
            }

            // The band is 1 thick unless labels are shown. Then it is as thick as the larger
            // label-bounds dimension. A null label position also counts as shown, since null
            // differs from None.
            double extent = 1;
            AxisPosition? labels = this._labels();
            AxisPosition hidden = AxisPosition.None;
            if (labels != hidden)
            {
                extent = MathHelper.larger(this.labelBounds.width, this.labelBounds.height);
            }

            // By default the band lies just outside the rim. InsideAutoHide moves it into the hole
            // so it ends at the hole edge, and it is clamped at the center. Example: radius 100,
            // fraction 0.4 and extent 15 give 25..40.
            double innerRadius = this._radius;
            double outerRadius = this._radius + extent;
            if (this._position() == AxisPosition.InsideAutoHide)
            {
                outerRadius = this._innerRadius * this._radius;
                innerRadius = outerRadius - extent;
                if (innerRadius < 0)
                {
                    innerRadius = 0;
                }
            }

            // Outer points are added in angle order and inner points in reverse, so the list
            // traces one closed ring outline. With two or fewer angles it stays empty and the
            // polygon has no points.
            List<IPoint> points = new List<IPoint>();
            List<double> angles = this.__angles(this);
            if (angles.Count > 2)
            {
                for (int index = 0; index < angles.Count; index++)
                {
                    double angle = angles[index];
                    double x = MathHelper.cos(angle) * outerRadius + this.CenterX;
                    double y = MathHelper.sin(angle) * outerRadius + this.CenterY;
                    points.Add(new Point2D(x, y));
                }

                for (int index = angles.Count - 1; index >= 0; index--)
                {
                    double angle = angles[index];
                    double x = MathHelper.cos(angle) * innerRadius + this.CenterX;
                    double y = MathHelper.sin(angle) * innerRadius + this.CenterY;
                    points.Add(new Point2D(x, y));
                }
            }

            return new PolygonShape2(points);
        }
        /// <summary>
        /// Maps an axis's ticks to positions through that axis's own scale model and adds the scale
        /// ends that are not ticks. Example: minimum 0, ticks 10, 20, 30 and maximum 35 give the
        /// mapped values of 0, 10, 20, 30 and 35. With no ticks the result is empty.
        /// </summary>
        public List<double> __angles(IAxisView axis)
        {
            List<double> ticks = axis._scaleModel._ticks();
            if (ticks.Count <= 0)
            {
                return new List<double>();
            }

            List<double> angles = new List<double>();
            double? minimum = axis._scaleModel._minimum;
            double firstTick = ticks[0];
            // When the minimum is not on a tick, its angle goes first so the outline starts at the
            // scale start instead of the first tick.
            if (minimum != firstTick)
            {
                double? minimumAngle = axis._scaleModel._value(axis._scaleModel._minimum);
                angles.Add(minimumAngle.Value);
            }

            // Ticks that map to NaN or null are dropped, so the result can hold fewer tick angles
            // than there are ticks.
            for (int index = 0; index < ticks.Count; index++)
            {
                double? angle = axis._scaleModel._value(ticks[index]);
                if (!DoubleHelper.isNaN(angle))
                {
                    if (angle.HasValue)
                    {
                        angles.Add(angle.Value);
                    }
                }
            }

            double? maximum = axis._scaleModel._maximum;
            double lastTick = ticks[ticks.Count - 1];
            // The maximum is added last in the same way, so the list closes at the scale end.
            if (maximum != lastTick)
            {
                double? maximumAngle = axis._scaleModel._value(axis._scaleModel._maximum);
                angles.Add(maximumAngle.Value);
            }

            return angles;
        }
        /// <summary>
        /// Intersects the infinite lines through p1-p2 and p3-p4, not the segments, and returns
        /// null when the determinant is zero (parallel or degenerate lines). Example: p1 (0,0), p2
        /// (2,0), p3 (1,-1), p4 (1,1) give determinant -4, x = -4 / -4 = 1 and y = 0, so the result
        /// is (1,0).
        /// </summary>
        IPoint GetIntersection(IPoint p1, IPoint p2, IPoint p3, IPoint p4)
        {
            double determinant = (p2.Y - p1.Y) * (p4.X - p3.X) - (p1.X - p2.X) * (p3.Y - p4.Y);
            if (determinant == 0)
            {
                return null;
            }

            double x = ((p2.X - p1.X) * (p4.X - p3.X) * (p3.Y - p1.Y) + (p2.Y - p1.Y) * (p4.X - p3.X) * p1.X - (p4.Y - p3.Y) *
                        (p2.X - p1.X) * p3.X) / determinant;
            double y = -((p2.Y - p1.Y) * (p4.Y - p3.Y) * (p3.X - p1.X) + (p2.X - p1.X) * (p4.Y - p3.Y) * p1.Y - (p4.X - p3.X) *
                         (p2.Y - p1.Y) * p3.Y) / determinant;
            return new Point2D(x, y);
        }
        /// <summary>
        /// Adds a tick line for each minor tick that is not exactly equal to a major tick (IndexOf
        /// match), so major positions do not get a second mark.
        /// </summary>
        protected override void CreateMinorTickLines()
        {
            bool isOutside = this._position() == AxisPosition.Outside;
            double startAngle = this.GetLabelStartAngle();
            bool isHorizontal = this.GetOrientation() == AxisOrientation.Horizontal;
            double tickSize = this.GetMinorTickSize();
            double tickLength = this.GetTickLength(this.GetMinorTickMark(), this.GetMinorTickSize());
            double tickOffset = this.GetTickLength(this.GetMinorTickMark());
            double labelRadius = this.GetLabelRadius(tickOffset);
            List<double> majorTicks = this._scaleModel._scale._getMajorTicks();
            List<double> minorTicks = this._scaleModel._scale._getMinorTicks();
            double radiusOffset = this._getRadiusOffset();
            double radius = this._radius;
            double centerX = this.CenterX;
            double centerY = this.CenterY;
            for (int index = 0; index < minorTicks.Count; index++)
            {
                double tick = minorTicks[index];
                if (majorTicks.IndexOf(tick) < 0)
                {
                    // On a ray axis, radiusOffset is added before mapping, so the value is a
                    // distance from the center. On a ring it is an angle.
                    double? value = this._scaleModel._value(tick + (isHorizontal ? radiusOffset : 0));
                    if (value.HasValue)
                    {
                        if (!DoubleHelper.isNaN(value))
                        {
                            AxisLabelView2 label = this.CreateMinorTickLabel(isHorizontal, value.Value, centerX, centerY, radius,
                                                                             startAngle, tickSize, tickLength, tickOffset, labelRadius,
                                                                             majorTicks, minorTicks, index, isOutside);
                            // A minor tick whose mark view comes back null, because it is off the
                            // axis or has no intersection, gets no tick line.
                            if (label != null)
                            {
                                ITickRotateLine tickLine = this.CreateTickLine(tick, label);
                                this.GetMinorTickViews().Add(tickLine);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Builds the rectangle view of one minor tick mark and returns null when the tick cannot
        /// be placed.
        /// </summary>
        AxisLabelView2 CreateMinorTickLabel(bool isHorizontal, double value, double centerX, double centerY, double radius,
                                            double startAngle, double tickSize, double tickLength, double tickOffset, double labelRadius,
                                            List<double> majorTicks, List<double> minorTicks, int index, bool isOutside)
        {
            if (isHorizontal)
            {
                // Drops ticks whose distance is negative, or past the rim, by more than the
                // threshold from ChartDataLoader.GetDoubleValue(52).
                if (value < 0 && MathHelper.abs(value) > ChartDataLoader.GetDoubleValue(52))
                {
                    return null;
                }

                if (value - radius > ChartDataLoader.GetDoubleValue(52))
                {
                    return null;
                }

                // The mark sits on the ray at the tick distance and is pushed sideways by
                // tickOffset: to one side when isOutside, to the other when inside. Width and
                // height are swapped between the two cases.
                double x = MathHelper.cos(startAngle) * value + centerX + MathHelper.sin(startAngle) * tickOffset * (isOutside ? 1 : -1);
                double y = MathHelper.sin(startAngle) * value + centerY - MathHelper.cos(startAngle) * tickOffset * (isOutside ? 1 : -1);
                if (isOutside)
                {
                    return new AxisLabelView2(x, y, tickSize - tickLength, tickLength, startAngle);
                }

                return new AxisLabelView2(x, y, tickLength, tickSize - tickLength, startAngle);
            }

            // Looks for the nearest major tick on each side. previous walks back but stops at
            // index 0 even when that is not a major tick. next can run to minorTicks.Count when no
            // major follows, and nextTick then stays null. Example: minors 0..4, majors 0 and 4,
            // index 2 give previous 0 and next 4.
            int previous = index > 0 ? index - 1 : 0;
            int next = index < minorTicks.Count - 1 ? index + 1 : minorTicks.Count - 1;
            while (previous > 0 && majorTicks.IndexOf(minorTicks[previous]) < 0)
            {
                previous--;
            }
            while (next < minorTicks.Count && majorTicks.IndexOf(minorTicks[next]) < 0)
            {
                next++;
            }

            double? previousTick = null;
            double? nextTick = null;
            if (previous >= 0 && previous < minorTicks.Count)
            {
                previousTick = minorTicks[previous];
            }

            if (next >= 0 && next < minorTicks.Count)
            {
                nextTick = minorTicks[next];
            }

            double? previousAngle = this._scaleModel._value(previousTick);
            double? nextAngle = this._scaleModel._value(nextTick);
            // Both neighbours are placed at labelRadius. The mark is put where the segment joining
            // them meets the line from the center through the tick's angle, so it lies on the
            // straight edge between major ticks. If the two neighbours coincide, that shared point
            // is used.
            IPoint previousPoint = new Point2D(centerX + MathHelper.cos(previousAngle) * labelRadius, centerY + MathHelper.sin(previousAngle) * labelRadius);
            IPoint nextPoint = new Point2D(centerX + MathHelper.cos(nextAngle) * labelRadius, centerY + MathHelper.sin(nextAngle) * labelRadius);
            double angle = value;
            double tickX = centerX + MathHelper.cos(angle) * labelRadius;
            double tickY = centerY + MathHelper.sin(angle) * labelRadius;
            IPoint position = previousPoint.equalsWith(nextPoint)
                                  ? previousPoint
                                  : this.GetIntersection(previousPoint, nextPoint, new Point2D(tickX, tickY), new Point2D(centerX, centerY));
            if (position != null)
            {
                if (isOutside)
                {
                    // The mark is rotated a quarter turn back from the tick angle. Width and
                    // height swap between the outside and inside cases, as on a ray axis.
                    return new AxisLabelView2(position.X, position.Y, tickLength, tickSize - tickLength, angle - MathHelper.PI / 2);
                }

                return new AxisLabelView2(position.X, position.Y, tickSize - tickLength, tickLength, angle - MathHelper.PI / 2);
            }

            return null;
        }
        /// <summary>
        /// On a ray axis, the ray runs along the origin angle when one is set and along the start
        /// angle otherwise.
        /// </summary>
        protected override void BuildMajorGridLines()
        {
            double angle = this._startAngle();
            if (this._getOriginAngle().HasValue)
            {
                angle = this._getOriginAngle().Value;
            }

            bool isHorizontal = this.GetOrientation() == AxisOrientation.Horizontal;
            if (this.HasMajorGrid())
            {
                List<double> majorTicks = this._scaleModel._scale._getMajorTicks();
                double radiusOffset = this._getRadiusOffset();
                double radius = this._radius;
                double innerRadius = this._innerRadius;
                double centerX = this.CenterX;
                double centerY = this.CenterY;
                double sweep = this._sweep;
                foreach (double tick in majorTicks)
                {
                    double? value = this._scaleModel._value(tick + (isHorizontal ? radiusOffset : 0));
                    if (value.HasValue)
                    {
                        if (!DoubleHelper.isNaN(value))
                        {
                            // A ray axis gets one circular gridline per tick. gridRadius is the
                            // distance from the center to the tick's point on the ray, which
                            // equals the absolute tick distance; for example, distance 50 gives
                            // radius 50. A NaN sweep means a full 2π turn.
                            if (isHorizontal)
                            {
                                double distance = value.Value;
                                if (!(distance < 0 && MathHelper.abs(distance) > ChartDataLoader.GetDoubleValue(52)) &&
                                    !(distance - radius > ChartDataLoader.GetDoubleValue(52)))
                                {
                                    double x = MathHelper.cos(angle) * distance + centerX;
                                    double y = MathHelper.sin(angle) * distance + centerY;
                                    double gridRadius = MathHelper.sqrt(MathHelper.pow(x - centerX, 2) + MathHelper.pow(y - centerY, 2));
                                    double gridSweep = DoubleHelper.isNaN(sweep)
                                                           ? 2 * MathHelper.PI
                                                           : sweep;
                                    // The partner axis's angles, including its scale ends, go to
                                    // each gridline.
                                    List<double> otherAngles = this.OtherAxisAngles();
                                    IGridLineView gridLine = new PolygonGridline(this, tick, true, new Point2D(centerX, centerY), gridRadius, angle, gridSweep, otherAngles);
                                    this._majorGridLineViews().Add(gridLine);
                                }
                            }
                            else
                            {
                                // A ring axis gets a spoke from the rim in to the hole edge.
                                // Because -sin(a - π/2) = cos a and cos(a - π/2) = sin a, both
                                // endpoints lie on the ray at tick angle a, while the angle stored
                                // on the spoke is a - π/2.
                                double tickAngle = value.Value;
                                double startX = centerX - MathHelper.sin(tickAngle - MathHelper.PI / 2) * radius;
                                double startY = centerY + MathHelper.cos(tickAngle - MathHelper.PI / 2) * radius;
                                double endX = centerX - MathHelper.sin(tickAngle - MathHelper.PI / 2) * innerRadius * radius;
                                double endY = centerY + MathHelper.cos(tickAngle - MathHelper.PI / 2) * innerRadius * radius;
                                IGridLineView gridLine = new SpokeGridline(this, tick, true, new Point2D(startX, startY), new Point2D(endX, endY), tickAngle - MathHelper.PI / 2);
                                this._majorGridLineViews().Add(gridLine);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Follows the same steps as BuildMajorGridLines but over minor ticks, skipping any that
        /// equal a major tick, and adds to the minor gridline list.
        /// </summary>
        protected override void BuildMinorGridLines()
        {
            double angle = this._startAngle();
            if (this._getOriginAngle().HasValue)
            {
                angle = this._getOriginAngle().Value;
            }

            bool isHorizontal = this.GetOrientation() == AxisOrientation.Horizontal;
            if (this.HasMinorGrid())
            {
                List<double> majorTicks = this._scaleModel._scale._getMajorTicks();
                List<double> minorTicks = this._scaleModel._scale._getMinorTicks();
                double radiusOffset = this._getRadiusOffset();
                double radius = this._radius;
                double innerRadius = this._innerRadius;
                double centerX = this.CenterX;
                double centerY = this.CenterY;
                double sweep = this._sweep;
                for (int index = 0; index < minorTicks.Count; index++)
                {
                    double tick = minorTicks[index];
                    if (majorTicks.IndexOf(tick) < 0)
                    {
                        double? value = this._scaleModel._value(tick + (isHorizontal ? radiusOffset : 0));
                        if (value.HasValue)
                        {
                            if (!DoubleHelper.isNaN(value))
                            {
                                if (isHorizontal)
                                {
                                    double distance = value.Value;
                                    if (!(distance < 0 && MathHelper.abs(distance) > ChartDataLoader.GetDoubleValue(52)) &&
                                        !(distance - radius > ChartDataLoader.GetDoubleValue(52)))
                                    {
                                        double x = MathHelper.cos(angle) * distance + centerX;
                                        double y = MathHelper.sin(angle) * distance + centerY;
                                        double gridRadius = MathHelper.sqrt(MathHelper.pow(x - centerX, 2) + MathHelper.pow(y - centerY, 2));
                                        double gridSweep = DoubleHelper.isNaN(sweep)
                                                               ? 2 * MathHelper.PI
                                                               : sweep;
                                        List<double> otherAngles = this.OtherAxisAngles();
                                        IGridLineView gridLine = new PolygonGridline(this, tick, false, new Point2D(centerX, centerY), gridRadius, angle, gridSweep, otherAngles);
                                        this._minorGridLineViews().Add(gridLine);
                                    }
                                }
                                else
                                {
                                    // On a ring, neighbouring major ticks are found as in
                                    // CreateMinorTickLabel. The spoke runs from the segment
                                    // joining them at the rim to the segment joining them at the
                                    // hole edge, so its ends lie on straight edges instead of on
                                    // the circles.
                                    int previous = index > 0
                                                       ? index - 1
                                                       : 0;
                                    int next = index < minorTicks.Count - 1
                                                   ? index + 1
                                                   : minorTicks.Count - 1;
                                    while (previous > 0 && majorTicks.IndexOf(minorTicks[previous]) < 0)
                                    {
                                        previous--;
                                    }
                                    while (next < minorTicks.Count && majorTicks.IndexOf(minorTicks[next]) < 0)
                                    {
                                        next++;
                                    }

                                    double previousTick = minorTicks[previous];
                                    double nextTick = ArrayExtensions.Get(minorTicks, next);
                                    double tickAngle = value.Value;
                                    double previousAngle = this._scaleModel._value(previousTick).Value;
                                    double nextAngle = this._scaleModel._value(nextTick).Value;
                                    double tickX = centerX + MathHelper.cos(tickAngle) * radius;
                                    double tickY = centerY + MathHelper.sin(tickAngle) * radius;
                                    IPoint outerPrevious = new Point2D(centerX + MathHelper.cos(previousAngle) * radius, centerY + MathHelper.sin(previousAngle) * radius);
                                    IPoint outerNext = new Point2D(centerX + MathHelper.cos(nextAngle) * radius, centerY + MathHelper.sin(nextAngle) * radius);
                                    IPoint innerPrevious = new Point2D(centerX + MathHelper.cos(previousAngle) * innerRadius * radius, centerY + MathHelper.sin(previousAngle) * innerRadius * radius);
                                    IPoint innerNext = new Point2D(centerX + MathHelper.cos(nextAngle) * innerRadius * radius, centerY + MathHelper.sin(nextAngle) * innerRadius * radius);
                                    IPoint tickPoint = new Point2D(tickX, tickY);
                                    // When the neighbours coincide, their shared point is used
                                    // instead of an intersection with no unique answer.
                                    IPoint start = outerPrevious.equalsWith(outerNext)
                                                       ? outerPrevious
                                                       : this.GetIntersection(outerPrevious, outerNext, tickPoint, new Point2D(centerX, centerY));
                                    IPoint end = innerPrevious.equalsWith(innerNext)
                                                     ? innerPrevious
                                                     : this.GetIntersection(innerPrevious, innerNext, tickPoint, new Point2D(centerX, centerY));
                                    IGridLineView gridLine = new SpokeGridline(this, tick, false, start, end, tickAngle);
                                    this._minorGridLineViews().Add(gridLine);
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Draws nothing during the label pass, when the axis line is hidden, or when the position
        /// is None.
        /// </summary>
        protected override void RenderAxisLine(IRenderSurface surface, IRenderState state)
        {
            if (state._renderLabel || !this.IsAxisLineVisible() || this._position() == AxisPosition.None)
            {
                return;
            }

            double angle = this._startAngle();
            // The outer transform carries the title text style and the inner one the line style.
            // Each branch restores both before leaving.
            surface.beginTransform();
            ChartOptionConverter._applyTextStyleOption(surface, this.axisDefinition._option.titleStyle);
            double lineWidth = this._getAxisLineWidth();
            if (this.GetOrientation() == AxisOrientation.Horizontal)
            {
                double? originAngle = this._getOriginAngle();
                if (originAngle.HasValue)
                {
                    angle = originAngle.Value;
                }

                // The line runs from the hole edge to the rim along the origin or start angle. It
                // is shifted sideways by half the line width so that one edge of the stroke, not
                // its middle, lies on the ray.
                double endX = this.CenterX + MathHelper.sin(angle) * lineWidth / 2 + MathHelper.cos(angle) * this._radius;
                double endY = this.CenterY - MathHelper.cos(angle) * lineWidth / 2 + MathHelper.sin(angle) * this._radius;
                double startX = this.CenterX + MathHelper.sin(angle) * lineWidth / 2 + MathHelper.cos(angle) * this._innerRadius * this._radius;
                double startY = this.CenterY - MathHelper.cos(angle) * lineWidth / 2 + MathHelper.sin(angle) * this._innerRadius * this._radius;
                surface.beginTransform();
                StyleBuilder._clearStyle(surface);
                StyleBuilder._applyStyle(surface, this.GetAxisLineStyle());
                this.ApplyAxisLineStyle(surface);
                ChartOptionConverter._applyLineStyleFromStyleOption(surface, this.GetLineStyle());
                surface.drawLine(startX, startY, endX, endY, null, null);
                surface.restoreTransform();
                surface.restoreTransform();
                return;
            }
            surface.beginTransform();
            StyleBuilder._clearStyle(surface);
            StyleBuilder._applyStyle(surface, this.GetAxisLineStyle());
            this.ApplyAxisLineStyle(surface);
            ChartOptionConverter._applyLineStyleFromStyleOption(surface, this.GetLineStyle());
            // The ring line sits half a stroke outside the rim, or with InsideAutoHide half a
            // stroke inside the hole edge, and is clamped at 0. Example: radius 100 and width 2
            // give 101.
            double lineRadius;
            if (this._position() != AxisPosition.InsideAutoHide)
            {
                lineRadius = this._radius + lineWidth / 2;
            }
            else
            {
                lineRadius = this._radius * this._innerRadius - lineWidth / 2;
            }

            if (lineRadius < 0)
            {
                lineRadius = 0;
            }

            // A set origin radius replaces the computed radius after the clamp, so it is not
            // clamped.
            double? originRadius = this._getOriginRadius();
            if (originRadius.HasValue)
            {
                lineRadius = originRadius.Value + lineWidth / 2;
            }

            // The line passes through the same angles __angles gives the band outline, including
            // any scale ends that are not ticks.
            List<double> angles = this.__angles(this);
            PointSeries2 series = new PointSeries2(new List<double>(), new List<double>());
            if (angles != null)
            {
                for (int index = 0; index < angles.Count; index++)
                {
                    double pointAngle = angles[index];
                    double x = MathHelper.cos(pointAngle) * lineRadius + this.CenterX;
                    double y = MathHelper.sin(pointAngle) * lineRadius + this.CenterY;
                    series.Xs.Add(x);
                    series.Ys.Add(y);
                }
            }

            // The fill is cleared so drawLines does not fill the shape, then the previous fill is
            // put back for later drawing.
            IColor currentFill = surface.fill;
            StyleBuilder._applyFill(surface, ChartColor.None());
            surface.drawLines(series.Xs, series.Ys, null, null);
            StyleBuilder._applyFill(surface, currentFill);
            surface.restoreTransform();
            surface.restoreTransform();
        }
    }
}
