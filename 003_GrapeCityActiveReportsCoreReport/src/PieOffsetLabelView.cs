/*
 * Lays out and draws one pie data label that sits away from its slice, joined to it by a
 * connecting line and a short horizontal leader segment. The label's anchor (_startPoint) lies on
 * a circle of radius _offset around the group centre, at _angle, and the text rectangle and leader
 * rectangle (_lineRect) are kept beside it. The angle and offset setters recompute the anchor, and
 * _offsetx/_offsety let callers slide a label while keeping it on that circle. LayoutCore must run
 * before rendering or sliding, because it creates _lineRect and sizes the text rectangle from the
 * measured lines.
 */
using System;
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class PieOffsetLabelView : ChartElement3<IChartPointView>, IPieOffsetView, ILabelView, IOverlappable, IShapeView, IView, IInterfaceQuery, IElementView, IChartBinding, ILabelElement
    {
        public const double _LeftTop = 1;

        public const double _RightTop = 2;

        public const double _LeftBottom = 3;

        public const double _RightBottom = 4;

        public const double _LINESZIE = 20.0;

        private readonly List<string> _lines;

        private readonly IPlotViewBase _plotView;

        private readonly IPoint _endPoint;

        private readonly DataLabelOptions2 _options;

        private IRectangle _rect = Rectangle.ReadOnlyRect;

        private double _position;

        private IRectangle _lineRect;

        private double? _angle;

        private double? _offset;

        private IPoint _startPoint;

        private IColor _stroke = ChartColor._defaultStyleColor();

        /// <summary>
        /// _setAngle runs while _offset is still null, so it places nothing; the anchor is first
        /// computed when _setOffset runs. The angle is reduced modulo 2π, and a negative angle
        /// stays negative because C# % keeps the dividend's sign.
        /// </summary>
        public PieOffsetLabelView(DataLabelOptions2 options, IChartPointView point, double angle, double offset, double endX, double endY, ITextHolder text, IPlotViewBase plotView, IColor stroke = default(IColor)) : base(point)
        {
            _options = options;
            _plotView = plotView;
            _lines = StringExtensions.split(text.Text, "\n");
            _endPoint = new Point2D(endX, endY);
            _setAngle(angle % MathHelpers.TwoPi);
            _setOffset(offset);
            defaultStroke = stroke;
        }

        protected double GetCenterX()
        {
            // Both centre getters cast Owner to ICartesianPointView, which throws
            // InvalidCastException for any other owner.
            return ((ICartesianPointView)Owner)._getCartesianSeriesView()._getCartesianGroupView().CenterX();
        }

        protected double GetCenterY()
        {
            return ((ICartesianPointView)Owner)._getCartesianSeriesView()._getCartesianGroupView().CenterY();
        }

        public IRectangle _rectangle()
        {
            return _rect;
        }

        protected void SetRectangle(IRectangle rect)
        {
            _rect = rect;
        }

        public string Text
        {
            get
            {
                // Joins the split lines with no separator, so the newline characters that split
                // the text are not in the result.
                return ArrayExtensions.Join(_lines, "");
            }
        }

        public IElementView parent
        {
            get
            {
                return Owner;
            }
        }

        public GrapeCity.DataVisualization.Options.ElementType ElementType
        {
            get
            {
                return (GrapeCity.DataVisualization.Options.ElementType)ChartDataLoader.GetIntValue(34);
            }
        }

        public IColor defaultStroke
        {
            set
            {
                // A null value keeps the current stroke, which starts as the default style colour.
                if (value != null)
                {
                    _stroke = value;
                }
            }
        }

        public RotatedShape _rectangleShape()
        {
            return null;
        }

        public double _getPosition()
        {
            return _position;
        }

        /// <summary>
        /// Stores the position and then nudges the label across the centre line. For the first two
        /// loader values, the right edge is pulled back to the centre x. For any other value, the
        /// left edge is pushed out to it. Either move goes through _offsetx with keepOnCircle, so
        /// it is undone if the new x falls outside the circle.
        /// </summary>
        public void _setPosition(double position)
        {
            _position = position;
            var rect = _rectangle();
            if (position == ChartDataLoader.GetDoubleValue(28) || position == ChartDataLoader.GetDoubleValue(1))
            {
                if (rect != null && rect.right > GetCenterX())
                {
                    _offsetx(GetCenterX() - (rect.right), true);
                }

                return;
            }

            if (null != rect && rect.Left < GetCenterX())
            {
                _offsetx(GetCenterX() - (rect.Left), true);
            }
        }

        /// <summary>
        /// Moves the rectangle, anchor and leader rectangle horizontally together. With
        /// keepOnCircle, the new x must lie strictly inside the circle. The angle is then solved
        /// with acos and mirrored to 2π − angle when the anchor was above the centre. Y is
        /// recomputed on the circle, and both rectangles follow by the same dy. Example: centre
        /// (100,100), offset 50, anchor (150,100), delta −20 gives x 130, acos(30/50) ≈ 0.927, y =
        /// 140, and the rectangles drop 40. If the x check fails, all three shifts are reverted and
        /// false is returned.
        /// </summary>
        public bool _offsetx(double delta, bool keepOnCircle = true)
        {
            var rect = _rectangle();
            rect.Left += delta;
            _startPoint.X += delta;
            _lineRect.Left += delta;
            if (keepOnCircle)
            {
                if (_offset.HasValue && Math.Abs(_startPoint.X - GetCenterX()) < _offset.GetValueOrDefault())
                {
                    _angle = Math.Acos((_startPoint.X - GetCenterX()) / _offset.Value);
                    var previousY = _startPoint.Y;
                    if (previousY < GetCenterY())
                    {
                        _angle = MathHelpers.TwoPi - _angle.Value;
                    }
                    _startPoint.Y = Math.Sin(_angle.Value) * _offset.Value + GetCenterY();
                    rect.Top += (_startPoint.Y - (previousY));
                    SetRectangle(rect);
                    _lineRect.Top += _startPoint.Y - (previousY);
                    return true;
                }

                rect.Left -= delta;
                _lineRect.Left -= delta;
                _startPoint.X -= delta;
                SetRectangle(rect);
                return false;
            }

            // Without keepOnCircle the shift stays, and the radius is redefined as the anchor's
            // new distance from the centre.
            var h = _startPoint.X - GetCenterX();
            var i = _startPoint.Y - GetCenterY();
            _offset = Math.Sqrt(h * h + i * i);
            return true;
        }

        /// <summary>
        /// The vertical counterpart of _offsetx. Asin only returns angles in [−π/2, π/2], so the
        /// current angle's range chooses the matching branch: π − asin for the first two ranges and
        /// 2π + asin for the last. A missing angle keeps the raw asin value.
        /// </summary>
        public bool _offsety(double delta, bool keepOnCircle)
        {
            var rect = _rectangle();
            rect.Top += delta;
            _startPoint.Y += delta;
            _lineRect.Top += delta;
            if (keepOnCircle)
            {
                if (_offset.HasValue && Math.Abs(_startPoint.Y - GetCenterY()) < _offset.GetValueOrDefault())
                {
                    var h = _startPoint.Y - GetCenterY();
                    var num = Math.Asin(h / _offset.Value);
                    var current = _angle.GetValueOrDefault();
                    if (_angle.HasValue && current >= Math.PI / ChartDataLoader.GetDoubleValue(16) && current < Math.PI)
                    {
                        num = Math.PI - num;
                    }
                    else if (_angle.HasValue && current >= Math.PI && current < Math.PI * ChartDataLoader.GetDoubleValue(53))
                    {
                        num = Math.PI - num;
                    }
                    else if (_angle.HasValue && current > Math.PI * ChartDataLoader.GetDoubleValue(53) && current < MathHelpers.TwoPi)
                    {
                        num = MathHelpers.TwoPi + num;
                    }

                    // X is recomputed from the chosen angle, and the rectangles move by the same
                    // dx, so the label keeps its side relative to the anchor.
                    _angle = num;
                    var i = _startPoint.X;
                    _startPoint.X = Math.Cos(_angle.Value) * _offset.Value + GetCenterX();
                    rect.Left += (_startPoint.X - (i));
                    SetRectangle(rect);
                    _lineRect.Left += (_startPoint.X - (i));
                    return true;
                }

                rect.Top -= delta;
                _lineRect.Top -= delta;
                _startPoint.Y -= delta;
                SetRectangle(rect);
                return false;
            }

            // The shift is kept, and the radius becomes the anchor's new distance from the centre.
            var j = _startPoint.X - GetCenterX();
            var k = _startPoint.Y - GetCenterY();
            _offset = Math.Sqrt(j * j + k * k);
            return true;
        }

        public double? _getAngle()
        {
            return _angle;
        }

        public void _setAngle(double? angle)
        {
            _angle = angle;
            UpdateStartPoint();
        }

        /// <summary>
        /// Does nothing until both angle and offset are set and not NaN. Once an anchor exists, the
        /// rectangles are moved by the anchor's displacement rather than rebuilt, so their layout
        /// is kept.
        /// </summary>
        private void UpdateStartPoint()
        {
            if (_angle.HasValue && !double.IsNaN(_angle.Value) && _offset.HasValue && !double.IsNaN(_offset.Value))
            {
                var angle = (double)_angle.Value;
                Point2D point;
                var radius = _offset.Value;
                point = new Point2D(Math.Cos(angle) * radius + GetCenterX(), Math.Sin(angle) * radius + GetCenterY());
                if (null != _startPoint)
                {
                    var dx = point.X - (_startPoint.X);
                    var dy = point.Y - (_startPoint.Y);
                    var rect = _rectangle();
                    rect.Left += dx;
                    rect.Top += dy;
                    SetRectangle(rect);
                    _lineRect.Left += dx;
                    _lineRect.Top += dy;
                }

                _startPoint = point;
            }
        }

        public double? _getOffset()
        {
            return _offset;
        }

        public void _setOffset(double? offset)
        {
            _offset = offset;
            UpdateStartPoint();
        }

        public IPoint _startpoint()
        {
            return _startPoint;
        }

        public bool visible
        {
            get
            {
                return _visible;
            }

            set
            {
                _visible = value;
            }
        }

        public void _layoutLabel(IRenderSurface surface, IRenderState state)
        {
            _layout(surface, null, state);
        }

        public void _layout(IRenderSurface surface, IRectangle bounds, IRenderState state)
        {
            LayoutCore(surface, bounds, state);
        }

        /// <summary>
        /// Measures every line inside a begin/restore transform so the text style does not leak to
        /// later drawing. The width is the widest line and the height is the sum of the line
        /// heights. The bounds argument is not read.
        /// </summary>
        protected void LayoutCore(IRenderSurface surface, IRectangle bounds, IRenderState state)
        {
            _lineRect = new Rectangle(ChartDataLoader.GetDoubleValue(0), ChartDataLoader.GetDoubleValue(0), ChartDataLoader.GetDoubleValue(0), ChartDataLoader.GetDoubleValue(0));
            var size = new RegionSize(ChartDataLoader.GetDoubleValue(0), ChartDataLoader.GetDoubleValue(0));
            surface.beginTransform();
            ApplyTextStyle(surface, _plotView);
            foreach (var line in _lines)
            {
                ISize lineSize = surface.measureSingleLineString(line);
                if (lineSize.width > size.width)
                {
                    size.width = lineSize.width;
                }

                size.height += lineSize.height;
            }

            surface.restoreTransform();
            _lineRect.width = ChartDataLoader.GetDoubleValue(37);
            _lineRect.height = size.height;
            // The label starts at the anchor, raised by a fraction of the text height. Its width
            // includes the leader segment.
            var labelRect = new Rectangle(_startpoint().X, _startpoint().Y - size.height / ChartDataLoader.GetDoubleValue(16), size.width + _lineRect.width, size.height);
            // Inside this angle range the label flips to the left of the anchor, and the leader
            // ends at the anchor. Otherwise both extend to the right.
            if (_angle.HasValue && _angle.GetValueOrDefault() > Math.PI / ChartDataLoader.GetDoubleValue(16) && _angle.GetValueOrDefault() < ChartDataLoader.GetDoubleValue(53) * Math.PI)
            {
                labelRect.Left -= labelRect.width;
                _lineRect.Left = _startPoint.X - _lineRect.width;
            }
            else
            {
                _lineRect.Left = _startPoint.X;
            }

            _lineRect.Top = labelRect.Top;
            SetRectangle(labelRect);
        }

        /// <summary>
        /// The connecting lines are drawn only when the options carry a connecting-line style. One
        /// runs from the anchor to the fixed end point, and one runs across _lineRect at a fraction
        /// of its height.
        /// </summary>
        protected override void RenderContent(IRenderSurface surface, IRenderState state)
        {
            var rect = _rectangle();
            surface.beginTransform();
            ApplyTextStyle(surface, _plotView);
            if (null != GetConnectingLineStyle(_plotView))
            {
                surface.beginTransform();
                ApplyConnectingLineStyle(surface, _plotView);
                surface.drawLine(_startPoint.X, _startPoint.Y, _endPoint.X, _endPoint.Y, null, null);
                surface.drawLine(_lineRect.Left, _lineRect.Top + _lineRect.height / ChartDataLoader.GetDoubleValue(16), _lineRect.right, _lineRect.Top + _lineRect.height / ChartDataLoader.GetDoubleValue(16), null, null);
                surface.restoreTransform();
            }

            IRectangle background;
            surface.beginTransform();
            ApplyLineStyle(surface);
            ApplyFillStyle(surface);
            // The background excludes the leader width. For two position values it starts at the
            // leader's right edge, and otherwise at the label's left edge.
            background = new Rectangle(rect.Left, rect.Top, rect.width - _lineRect.width, rect.height);
            if (_position == ChartDataLoader.GetDoubleValue(40) || _position == ChartDataLoader.GetDoubleValue(16))
            {
                background = new Rectangle(_lineRect.right, rect.Top, rect.width - _lineRect.width, rect.height);
            }

            // The box is drawn only if there is a visible fill or a stroke width above the loader
            // threshold.
            if (!ColorUtilities._isTransparent(surface.fill) || (surface.strokeWidth.HasValue && surface.strokeWidth.GetValueOrDefault() > ChartDataLoader.GetDoubleValue(0)))
            {
                surface.drawRect(background.Left, background.Top, background.width, background.height, null, null);
            }

            surface.restoreTransform();
            var y = rect.Top;
            foreach (string line in _lines)
            {
                ISize lineSize = surface.measureSingleLineString(line);
                // Y advances before each draw, so every line is drawn at its bottom edge, and the
                // first line ends one line height below the top.
                y += lineSize.height;
                if (_position == ChartDataLoader.GetDoubleValue(28) || _position == ChartDataLoader.GetDoubleValue(1))
                {
                    surface.drawSingleLineString(line, rect.Left, y, null, null);
                    continue;
                }

                surface.drawSingleLineString(line, rect.Left + _lineRect.width, y, null, null);
            }

            surface.restoreTransform();
        }

        /// <summary>
        /// Applied in order, so the data-label style and then the data-label text style override
        /// the plot-wide text style.
        /// </summary>
        protected void ApplyTextStyle(IRenderSurface surface, IPlotViewBase plotView)
        {
            ChartOptionConverter._applyTextStyleOption(surface, plotView._getDefinition()._plotConfigOption.textStyle);
            ChartOptionConverter._applyStyleOption(surface, plotView._dataPointDataLabelOption().style);
            ChartOptionConverter._applyTextStyleOption(surface, plotView._dataPointDataLabelOption().textStyle);
        }

        protected void ApplyLineStyle(IRenderSurface surface)
        {
            // Layers run from the default border and stored stroke through the global, plot-area
            // and data-label styles, each later layer overriding the earlier ones.
            StyleBuilder._applyStyle(surface, BorderStyles._defaultBorderStyle());
            StyleBuilder._applyStroke(surface, _stroke);
            ChartOptionConverter._applyLineStyleFromStyleOption(surface, _plotView._getDefinition()._getDvConfigOption().style);
            ChartOptionConverter._applyLineStyleFromStyleOption(surface, _plotView._getDefinition()._getPlotAreaOption().style);
            ChartOptionConverter._applyLineStyleFromStyleOption(surface, _plotView._dataPointDataLabelOption().style);
        }

        protected void ApplyFillStyle(IRenderSurface surface)
        {
            // Starts with no fill, so a background appears only if one of the style layers sets a
            // fill.
            StyleBuilder._applyFill(surface, ChartColor.None());
            ChartOptionConverter._applyFillStyleFromStyleOption(surface, _plotView._getDefinition()._getDvConfigOption().style);
            ChartOptionConverter._applyFillStyleFromStyleOption(surface, _plotView._getDefinition()._getPlotAreaOption().style);
            ChartOptionConverter._applyFillStyleFromStyleOption(surface, _plotView._dataPointDataLabelOption().style);
        }

        private BackgroundStyle GetConnectingLineStyle(IPlotViewBase plotView)
        {
            return _options.connectingLineStyle;
        }

        protected void ApplyConnectingLineStyle(IRenderSurface surface, IPlotViewBase plotView)
        {
            var lineStyle = GetConnectingLineStyle(plotView);
            if (lineStyle != null)
            {
                // A blank style is filled from the connecting-line options, and the label stroke
                // is used when those options give no stroke.
                IStyle2 style = StyleBuilder._buildStyle(default(double?), null, default(double?), null, default(double?), null, default(bool?));
                ChartOptionConverter._applyLineStyleFromStyleOption(style, lineStyle);
                if (style.stroke == null)
                {
                    style.stroke = _stroke;
                }

                StyleBuilder._applyStyle(surface, style);
            }
        }

        public bool _getOverlap()
        {
            // Always reports no overlap, and _setOverlap discards its argument.
            return false;
        }

        public void _setOverlap(bool overlap)
        {
        }

        /// <summary>
        /// Shifts only the rectangle returned by _rectangle. The anchor and leader rectangle stay
        /// where they are.
        /// </summary>
        public void _translate(double dx, double dy)
        {
            var rect = _rectangle();
            rect.Left = rect.Left + dx;
            rect.Top = rect.Top + dy;
        }

        public IShape _shape()
        {
            var rect = _rectangle();
            var x = rect.center.X;
            var y = rect.center.Y;
            var width = rect.width;
            var height = rect.height;
            // The shape is centred on the label rectangle and rotated by the slice angle, or by a
            // loader default when no angle is set.
            return new RotatedShape(x, y, width, height, _angle.HasValue ? _angle.Value : ChartDataLoader.GetDoubleValue(0));
        }

        public override IInterfaceQuery queryInterface(string name)
        {
            // Answers the label interface name itself and leaves every other name to the base
            // class.
            if (name == "i.chart.label")
            {
                return this;
            }

            return base.queryInterface(name);
        }
    }
}
