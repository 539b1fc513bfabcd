/*
 * A text label attached to an owner view. It keeps the label's text and option, builds one
 * ChartTextView the first time it is needed, and passes measuring, layout and drawing to it.
 * Subclasses supply the style, text format, overflow mode and horizontal alignment. Measuring,
 * layout and drawing each run between beginTransform and restoreTransform with the text style
 * cleared, and drawing also rotates the text around its stored location. The text view's rectangle
 * together with the stored angle gives the rotated shape used for hit testing and for the shapes
 * list. The label counts as visible only while its owner is visible too.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal abstract class ChartLabel<T0, T1> : ChartElement3<T0>, ILabelView, IOverlappable, IShapeView, IView, IInterfaceQuery, IElementView, IChartBinding, ILabelElement, IShapeContainer where T0 : IView, IElementView where T1 : ILabelBase
    {
        /// <summary>
        /// Created once by _textView and reused afterwards, so the text, styles, padding and
        /// alignments it was built with stay fixed.
        /// </summary>
        private ITextView textView = null;
        private System.Nullable<double> textAngle = null;
        private IPoint textLocation = null;
        private IStyle2 baseStyle = null;
        /// <summary>
        /// A copy of the base style, made once by GetClonedStyle.
        /// </summary>
        private IStyle2 clonedStyle = null;
        private bool overlap = false;
        private IPoint startPoint = null;
        private IPoint endPoint = null;
        private T1 option;
        private string text;

        protected abstract GrapeCity.DataVisualization.Options.TextOverflow _textOverflow();

        protected abstract System.Nullable<GrapeCity.DataVisualization.Options.HAlign> GetTextHAlign();

        protected abstract IStyle2 CreateStyle();

        protected abstract IColor CreateTextFormat();

        /// <summary>
        /// The text is read from the holder once here; its setter is private and no other code in
        /// this class assigns it.
        /// </summary>
        public ChartLabel(T0 owner, ITextHolder textHolder, T1 labelOption) : base(owner)
        {
            __text = textHolder.Text;
            __option = labelOption;
        }

        public IPoint _startPoint
        {
            get
            {
                return startPoint;
            }
            set
            {
                startPoint = value;
            }
        }

        public IPoint _endPoint
        {
            get
            {
                return endPoint;
            }
            set
            {
                endPoint = value;
            }
        }

        public T1 __option
        {
            get
            {
                return option;
            }
            private set
            {
                option = value;
            }
        }

        public string __text
        {
            get
            {
                return text;
            }
            private set
            {
                text = value;
            }
        }

        public void _layoutLabel(IRenderSurface surface, IRenderState state)
        {
        }

        public RotatedShape _rectangleShape()
        {
            return _rotatedRectangle();
        }

        public System.Nullable<double> _getTextAngle()
        {
            return textAngle;
        }

        public void _setTextAngle(System.Nullable<double> angle)
        {
            textAngle = angle;
        }

        public IPoint _getTextLocation()
        {
            return textLocation;
        }

        public void _setTextLocation(IPoint location)
        {
            textLocation = location;
        }

        /// <summary>
        /// The shape uses the text view's current rectangle, so _translate moves it as well. A null
        /// angle counts as 0. For example, a 40 by 20 rectangle centred at (100, 50) with no angle
        /// gives RotatedShape(100, 50, 40, 20, 0).
        /// </summary>
        public RotatedShape _rotatedRectangle()
        {
            IRectangle rectangle = _textView()._getRectangle();
            double centerX = rectangle.center.X;
            double centerY = rectangle.center.Y;
            double width = rectangle.width;
            double height = rectangle.height;
            return new RotatedShape(centerX, centerY, width, height, _getTextAngle() == null ? 0 : (double)_getTextAngle());
        }

        public IShape _shape()
        {
            return _rotatedRectangle();
        }

        protected virtual GrapeCity.DataVisualization.Options.HAlign GetDefaultHAlign()
        {
            return 0;
        }

        /// <summary>
        /// CreateStyle is called at most once; later calls return the cached result.
        /// </summary>
        protected IStyle2 GetBaseStyle()
        {
            if (baseStyle == null)
            {
                baseStyle = CreateStyle();
            }
            return baseStyle;
        }

        /// <summary>
        /// The copy is taken from the base style on first use and then cached, so the text view
        /// receives two separate style objects.
        /// </summary>
        private IStyle2 GetClonedStyle()
        {
            if (clonedStyle == null)
            {
                IStyle2 style = ShapeStyleCloner._styleCloneMaker._cloneOf(GetBaseStyle());
                clonedStyle = style;
            }
            return clonedStyle;
        }

        /// <summary>
        /// The same padding of 16 goes on all four sides.
        /// </summary>
        protected PaddingOption3 CreatePadding()
        {
            double padding = 16;
            return PaddingBuilder._buildPadding(padding, padding, padding, padding);
        }

        /// <summary>
        /// Every argument is evaluated only on the first call. Overrides of _textOverflow,
        /// GetDefaultHAlign or GetTextHAlign therefore take effect only if they already hold their
        /// final value at that moment. Vertical alignment is always Middle.
        /// </summary>
        public ITextView _textView()
        {
            if (textView == null)
            {
                textView = new ChartTextView(this, __text, _textOverflow(), CreatePadding(), GetDefaultHAlign(), GrapeCity.DataVisualization.Options.VAlign.Middle, GetBaseStyle(), GetClonedStyle(), GetTextHAlign(), null);
            }
            return textView;
        }

        /// <summary>
        /// Measuring starts from a cleared text style, and the surface's transform state is
        /// restored before returning.
        /// </summary>
        public virtual IMeasureInfo _measure(IRenderSurface surface, ISize size)
        {
            surface.beginTransform();
            StyleBuilder._clearTextStyle(surface);
            IMeasureInfo measureInfo = _textView()._measure(surface, size);
            surface.restoreTransform();
            return measureInfo;
        }

        protected virtual void LayoutText(IRenderSurface surface, IRectangle rectangle, IRenderState state)
        {
            _textView()._layout(surface, rectangle, state);
        }

        /// <summary>
        /// Runs LayoutText between the same begin and restore calls as _measure, so subclasses can
        /// override the layout step without handling surface state.
        /// </summary>
        public virtual void _layout(IRenderSurface surface, IRectangle rectangle, IRenderState state)
        {
            surface.beginTransform();
            StyleBuilder._clearTextStyle(surface);
            LayoutText(surface, rectangle, state);
            surface.restoreTransform();
        }

        protected override void RenderContent(IRenderSurface surface, IRenderState state)
        {
            surface.beginTransform();
            StyleBuilder._clearTextStyle(surface);
            IMatrix matrix = null;
            System.Nullable<double> angle = _getTextAngle();
            IPoint location = _getTextLocation();
            bool upsideDown = false;
            // A negative cosine means the text would be drawn upside down. In that case the
            // rotation is reduced by PI to turn it the right way up. For example, an angle of 3π/4
            // (cosine about −0.71) is drawn rotated by −π/4.
            if (MathHelper.cos(angle) < 0)
            {
                upsideDown = true;
            }
            // A rotation is built only when both an angle and a location are set. An angle of
            // exactly 0 that is not upside down leaves the matrix null.
            if (angle != null && location != null)
            {
                if (upsideDown)
                {
                    matrix = PointTransforms._buildRotateMatrix((double)angle - MathHelper.PI, location);
                }
                else if ((double)angle != 0)
                {
                    matrix = PointTransforms._buildRotateMatrix((double)angle, location);
                }
            }
            // The matrix is assigned on every render, so a rotation from an earlier render is
            // cleared when none applies now.
            _textView()._transform = matrix;
            _textView()._render(surface, state);
            surface.restoreTransform();
        }

        /// <summary>
        /// Only labels on the queried z level can be hit. A hit that the filter rejects returns
        /// null. A miss falls back to the base class, which returns null.
        /// </summary>
        public override PlotElementInfo _hitTest(IPoint point, int zLevel, IPredicate<PlotElementInfo> filter)
        {
            if (_zLevel != zLevel)
            {
                return null;
            }
            RotatedShape shape = _rotatedRectangle();
            if (shape != null && GeometryUtils._shapeContainsPoint(shape, point))
            {
                PlotElementInfo info = new PlotElementInfo(point, this, this, GrapeCity.DataVisualization.Options.ElementType.Label, null);
                if (filter != null && !filter.predicate(info))
                {
                    return null;
                }
                return info;
            }
            return base._hitTest(point, zLevel, filter);
        }

        public bool _getOverlap()
        {
            return overlap;
        }

        public void _setOverlap(bool value)
        {
            overlap = value;
        }

        /// <summary>
        /// Shifts the text view's rectangle in place. The offsets are added to Left and Top, so (5,
        /// −3) moves the label 5 right and 3 up in surface coordinates.
        /// </summary>
        public void _translate(double offsetX, double offsetY)
        {
            IRectangle rectangle = _textView()._getRectangle();
            rectangle.Left = rectangle.Left + offsetX;
            rectangle.Top = rectangle.Top + offsetY;
        }

        public override bool _isVisible()
        {
            T0 owner = Owner;
            if (!owner._isVisible())
            {
                return false;
            }
            return base._isVisible();
        }

        public string Text
        {
            get
            {
                return __text;
            }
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

        public IElementView parent
        {
            get
            {
                return (IElementView)Owner;
            }
        }

        public GrapeCity.DataVisualization.Options.ElementType ElementType
        {
            get
            {
                return GrapeCity.DataVisualization.Options.ElementType.Label;
            }
        }

        /// <summary>
        /// Builds a new single-item list on every read.
        /// </summary>
        public System.Collections.Generic.List<IShape> shapes
        {
            get
            {
                return new System.Collections.Generic.List<IShape>(new IShape[] {_shape()});
            }
        }

        /// <summary>
        /// Answers both "_titleBox" and "_shapeBox" with the label itself; any other name goes to
        /// the base class, which returns null.
        /// </summary>
        public override IInterfaceQuery queryInterface(string name)
        {
            if (name == "_titleBox" || name == "_shapeBox")
            {
                return this;
            }
            return base.queryInterface(name);
        }
    }
}
