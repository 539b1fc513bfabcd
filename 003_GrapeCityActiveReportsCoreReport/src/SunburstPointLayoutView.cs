/*
 * Places the data label of one sunburst segment and sets the two end points of its connector line.
 * LayoutText measures the text and takes the segment's mid-sweep angle. It then either centres
 * rotated text on a point partway through the ring, or sets the text beside the outer edge, moved
 * inward or outward by the option offset. When the label's position is the default value,
 * ResolveAutoPosition chooses between the inward and outward cases by testing whether a text-sized
 * box past the edge would leave the plot's data-labels rectangle. AngleUtility.NormalizeAngle
 * wraps an angle into a range set by loader values.
 */
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// The base class supplies visibility, measurement, the text view, the option and the connector
    /// fields that LayoutText fills in.
    /// </summary>
    internal class SunburstPointLabel : TextDataLabelViewBase<IPointView>
    {
        public SunburstPointLabel(IPointView pointView, ITextHolder pointLayerRuntime, DataLabelOptions2 renderer)
            : base(pointView, pointLayerRuntime, renderer)
        {
        }

        /// <summary>
        /// Returns the point view held by the base class, so layout reads the segment's geometry
        /// through this one accessor.
        /// </summary>
        public IPointView _sunburstPointView()
        {
            return pointView;
        }

        /// <summary>
        /// Returns the given position unchanged unless it is the default value. Otherwise it takes
        /// a probe point at radius plus offset along the angle, then pushes it away from the centre
        /// by the full text width and height on each axis. A probe outside clipRect returns loader
        /// value 14, which LayoutText handles by moving text inside the edge; otherwise it returns
        /// loader value 1. Example: centre x 100, probe x 150, width 40 and clip right 180 give x
        /// 190, which is past 180, so value 14 is returned.
        /// </summary>
        private TextPosition ResolveAutoPosition(TextPosition position, IPoint center, double angle, double radius, ISize size, double offset, IRectangle clipRect)
        {
            if (position != default(TextPosition))
            {
                return position;
            }
            double _x = center.X + MathHelper.cos(angle) * (offset + radius);
            double _y = center.Y + MathHelper.sin(angle) * (offset + radius);
            // An axis where the probe exactly equals the centre is left unchanged, so a label
            // straight out along one axis is only pushed along the other.
            if (_x > center.X)
            {
                _x += size.width;
            }
            else if (_x < center.X)
            {
                _x -= size.width;
            }
            if (_y > center.Y)
            {
                _y += size.height;
            }
            else if (_y < center.Y)
            {
                _y -= size.height;
            }
            // A single coordinate out of range is enough to reject placement outside the edge.
            if (_x < clipRect.Left || _x > clipRect.right || _y < clipRect.Top || _y > clipRect.bottom)
            {
                return (TextPosition)ChartDataLoader.GetIntValue(14);
            }

            return (TextPosition)ChartDataLoader.GetIntValue(1);
        }

        /// <summary>
        /// Returns early when the label is hidden, which leaves the connector points as they were.
        /// Each branch below must set _point and _textPoint, because the last lines turn them into
        /// the connector's start and end.
        /// </summary>
        protected override void LayoutText(IRenderSurface gfx, IRectangle rs, IRenderState ctx)
        {
            if (!_isVisible())
            {
                return;
            }
            IPointView bis = _sunburstPointView();
            // Text is measured once against maxWidth and a loader height limit, and every branch
            // places a box of exactly this size.
            ISize _size = _measure(gfx, new RegionSize(maxWidth, ChartDataLoader.GetDoubleValue(39))).Size;
            IPoint _center = bis._getCenter();
            // This rectangle bounds both the automatic choice and the clamping in the outward
            // branch.
            IRectangle _clipRect = (bis._getPlotView() as ISunburstPlotView)._getLayoutView()._dataLabelsRectangle();
            double _offsetExtend = __option.offset;
            // The angle is the start angle plus the sweep divided by a loader value, so it depends
            // only on the segment's arc and not on the text.
            double _angle = bis._getStartAngle() + bis._getSweep() / ChartDataLoader.GetDoubleValue(16);
            // This radius lies between the inner and outer radius and is used only by the centred
            // branch; the connector start near the end of the method recomputes the same value.
            double _innerRadius = bis._getInnerRadius() + (bis._getRadius() - bis._getInnerRadius()) / ChartDataLoader.GetDoubleValue(16);
            IPoint _point = null;
            IPoint _textPoint = null;
            TextPosition _textPosition = _position();

            // This position code puts the text on the ring point, rotates it by the segment angle,
            // and applies no offset or clamping.
            if ((int)_textPosition == ChartDataLoader.GetIntValue(3))
            {
                _point = new Point2D(_center.X + MathHelper.cos(_angle) * _innerRadius, _center.Y + MathHelper.sin(_angle) * _innerRadius);
                _textPoint = _point.clone();
                _setTextLocation(new Point2D(_textPoint.X, _textPoint.Y));
                _setTextAngle(_angle);
                // The box is shifted from the point by the width and height divided by the same
                // loader value used for the angle.
                _textView()._layout(gfx, new Rectangle(_textPoint.X - (_size.width / ChartDataLoader.GetDoubleValue(16)), _textPoint.Y - (_size.height / ChartDataLoader.GetDoubleValue(16)), _size.width, _size.height), ctx);
            }
            else
            {
                double _radius1 = bis._getRadius();
                // Only the default position is resolved here; any other code except value 14 takes
                // the outward path.
                if (_textPosition == default(TextPosition))
                {
                    _textPosition = ResolveAutoPosition(_textPosition, _center, _angle, _radius1, _size, _offsetExtend, _clipRect);
                }
                // _point lies on the outer edge and becomes the connector start unless the line
                // position says otherwise.
                _point = new Point2D(_center.X + MathHelper.cos(_angle) * _radius1, _center.Y + MathHelper.sin(_angle) * _radius1);
                // In the inward case the anchor moves toward the centre by the offset. The box is
                // placed on the centre side of the anchor: toward smaller X when the anchor's X
                // exceeds the centre's, toward smaller Y likewise, and centred on any axis where
                // they match. No clamping is done here.
                if ((int)_textPosition == ChartDataLoader.GetIntValue(14))
                {
                    _radius1 -= _offsetExtend;
                    _textPoint = new Point2D(_center.X + MathHelper.cos(_angle) * _radius1, _center.Y + MathHelper.sin(_angle) * _radius1);
                    if (_textPoint.X > _center.X)
                    {
                        if (_textPoint.Y > _center.Y)
                        {
                            _textView()._layout(gfx, new Rectangle(_textPoint.X - _size.width, _textPoint.Y - _size.height, _size.width, _size.height), ctx);
                        }
                        else if (_textPoint.Y < _center.Y)
                        {
                            _textView()._layout(gfx, new Rectangle(_textPoint.X - _size.width, _textPoint.Y, _size.width, _size.height), ctx);
                        }
                        else
                        {
                            _textView()._layout(gfx, new Rectangle(_textPoint.X - _size.width, _textPoint.Y - (_size.height / ChartDataLoader.GetDoubleValue(16)), _size.width, _size.height), ctx);
                        }

                    }
                    else if (_textPoint.X < _center.X)
                    {
                        if (_textPoint.Y > _center.Y)
                        {
                            _textView()._layout(gfx, new Rectangle(_textPoint.X, _textPoint.Y - _size.height, _size.width, _size.height), ctx);
                        }
                        else if (_textPoint.Y < _center.Y)
                        {
                            _textView()._layout(gfx, new Rectangle(_textPoint.X, _textPoint.Y, _size.width, _size.height), ctx);
                        }
                        else
                        {
                            _textView()._layout(gfx, new Rectangle(_textPoint.X, _textPoint.Y - (_size.height / ChartDataLoader.GetDoubleValue(16)), _size.width, _size.height), ctx);
                        }

                    }
                    else if (_textPoint.Y > _center.Y)
                    {
                        _textView()._layout(gfx, new Rectangle(_textPoint.X - (_size.width / ChartDataLoader.GetDoubleValue(16)), _textPoint.Y - _size.height, _size.width, _size.height), ctx);
                    }
                    else if (_textPoint.Y < _center.Y)
                    {
                        _textView()._layout(gfx, new Rectangle(_textPoint.X - (_size.width / ChartDataLoader.GetDoubleValue(16)), _textPoint.Y, _size.width, _size.height), ctx);
                    }
                    else
                    {
                        _textView()._layout(gfx, new Rectangle(_textPoint.X - (_size.width / ChartDataLoader.GetDoubleValue(16)), _textPoint.Y - (_size.height / ChartDataLoader.GetDoubleValue(16)), _size.width, _size.height), ctx);
                    }
                }
                else
                {
                    // In the outward case the anchor moves away from the centre by the offset and
                    // the box grows away from it. The anchor is first clamped so the box stays
                    // within the data-labels rectangle on the side it grows toward.
                    _radius1 += _offsetExtend;
                    _textPoint = new Point2D(_center.X + MathHelper.cos(_angle) * _radius1, _center.Y + MathHelper.sin(_angle) * _radius1);
                    if (_textPoint.X > _center.X)
                    {
                        // Example: clip right 300, anchor x 280 and width 40 give 320, which is
                        // past 300, so x becomes 260 and the box spans 260 to 300.
                        if (_textPoint.X + _size.width > _clipRect.right)
                        {
                            _textPoint.X = _clipRect.right - _size.width;
                        }
                        if (_textPoint.Y > _center.Y)
                        {
                            if (_textPoint.Y + _size.height > _clipRect.bottom)
                            {
                                _textPoint.Y = _clipRect.bottom - _size.height;
                            }
                            _textView()._layout(gfx, new Rectangle(_textPoint.X, _textPoint.Y, _size.width, _size.height), ctx);
                        }
                        else if (_textPoint.Y < _center.Y)
                        {
                            // Here the box grows toward smaller Y, so the anchor is its far edge;
                            // Top plus height puts the box's top exactly on the clip top.
                            if (_textPoint.Y - _size.height < _clipRect.Top)
                            {
                                _textPoint.Y = _clipRect.Top + _size.height;
                            }
                            _textView()._layout(gfx, new Rectangle(_textPoint.X, _textPoint.Y - _size.height, _size.width, _size.height), ctx);
                        }
                        else
                        {
                            _textView()._layout(gfx, new Rectangle(_textPoint.X, _textPoint.Y - (_size.height / ChartDataLoader.GetDoubleValue(16)), _size.width, _size.height), ctx);
                        }

                    }
                    else if (_textPoint.X < _center.X)
                    {
                        // This mirrors the right side: the anchor is the box's right edge, so Left
                        // plus width keeps its left edge on the clip boundary.
                        if (_textPoint.X - _size.width < _clipRect.Left)
                        {
                            _textPoint.X = _clipRect.Left + _size.width;
                        }
                        if (_textPoint.Y > _center.Y)
                        {
                            if (_textPoint.Y + _size.height > _clipRect.bottom)
                            {
                                _textPoint.Y = _clipRect.bottom - _size.height;
                            }
                            _textView()._layout(gfx, new Rectangle(_textPoint.X - _size.width, _textPoint.Y, _size.width, _size.height), ctx);
                        }
                        else if (_textPoint.Y < _center.Y)
                        {
                            if (_textPoint.Y - _size.height < _clipRect.Top)
                            {
                                _textPoint.Y = _clipRect.Top + _size.height;
                            }
                            _textView()._layout(gfx, new Rectangle(_textPoint.X - _size.width, _textPoint.Y - _size.height, _size.width, _size.height), ctx);
                        }
                        else
                        {
                            _textView()._layout(gfx, new Rectangle(_textPoint.X - _size.width, _textPoint.Y - (_size.height / ChartDataLoader.GetDoubleValue(16)), _size.width, _size.height), ctx);
                        }

                    }
                    else if (_textPoint.Y > _center.Y)
                    {
                        if (_textPoint.Y + _size.height > _clipRect.bottom)
                        {
                            _textPoint.Y = _clipRect.bottom - _size.height;
                        }
                        _textView()._layout(gfx, new Rectangle(_textPoint.X - (_size.width / ChartDataLoader.GetDoubleValue(16)), _textPoint.Y, _size.width, _size.height), ctx);
                    }
                    else if (_textPoint.Y < _center.Y)
                    {
                        if (_textPoint.Y - _size.height < _clipRect.Top)
                        {
                            _textPoint.Y = _clipRect.Top + _size.height;
                        }
                        _textView()._layout(gfx, new Rectangle(_textPoint.X - (_size.width / ChartDataLoader.GetDoubleValue(16)), _textPoint.Y - _size.height, _size.width, _size.height), ctx);
                    }
                    else
                    {
                        _textView()._layout(gfx, new Rectangle(_textPoint.X - (_size.width / ChartDataLoader.GetDoubleValue(16)), _textPoint.Y - (_size.height / ChartDataLoader.GetDoubleValue(16)), _size.width, _size.height), ctx);
                    }
                }
            }
            // When the line position equals loader value 1, the connector starts inside the ring
            // at the partway radius. Otherwise it starts at _point, which is the outer-edge point,
            // or the ring point itself in the centred branch.
            if ((int)_linePosition() == ChartDataLoader.GetIntValue(1))
            {
                double _lineRadius = bis._getInnerRadius() + (bis._getRadius() - bis._getInnerRadius()) / ChartDataLoader.GetDoubleValue(16);
                _startPoint = new Point2D(_center.X + MathHelper.cos(_angle) * _lineRadius, _center.Y + MathHelper.sin(_angle) * _lineRadius);
            }
            else
            {
                _startPoint = _point;
            }
            // The connector ends at the text anchor after any clamping, not at a corner of the
            // text box.
            _endPoint = _textPoint;
        }
    }

    internal class AngleUtility
    {
        public static double NormalizeAngle(double angle)
        {
            // Adds one loader value, takes the remainder modulo another, and subtracts the first
            // value again, which wraps the angle into a window as wide as the modulus.
            double _angle = ((angle + ChartDataLoader.GetDoubleValue(20)) % ChartDataLoader.GetDoubleValue(19)) - ChartDataLoader.GetDoubleValue(20);
            // C# % keeps the sign of the dividend, so a negative input can still fall below the
            // loader-61 threshold; adding one modulus brings it back up.
            if (_angle < ChartDataLoader.GetDoubleValue(61))
            {
                _angle += ChartDataLoader.GetDoubleValue(19);
            }
            return _angle;
        }
    }
}
