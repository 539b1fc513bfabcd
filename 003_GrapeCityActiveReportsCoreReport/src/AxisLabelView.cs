/*
 * Represents one axis label as a lazily built text view whose styles are resolved from the chart
 * config, plot area and axis options and cached on first use. The constructor seeds textStyle from
 * the axis options. Layout code then supplies an overflow mode, a rotation angle, an anchor point
 * and rotated bounds through the setters. _measure rebuilds the text view after the overflow mode
 * changes, and RenderContent applies any rotation before drawing and records the rotated bounds,
 * which also drive hit testing and the shape list. Hover state, hierarchy links and the id are
 * kept per label, and relatedModels links the label to matching cartesian points.
 */
using System.Collections.Generic;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal abstract class AxisLabelView : ChartElement3<IAxisView>,
        IHierarchyNode, IAxisLabelView, IShapeView, IView, IInterfaceQuery, IHoverable, IIdentifiable,
        IConditionalFormattingHost, IHoverableModel, IElementView, IChartBinding, ITreeNode<IHierarchyNode>, IShapeContainer
    {
        private string id;
        private bool hovered;
        /// <summary>
        /// Overflow chosen by layout; in _textOverflow it ranks below the label's own
        /// textStyle.overflow and above the plot-area and config overflow.
        /// </summary>
        private TextOverflow? autoOverflow;
        private ITextView textView;
        /// <summary>
        /// Starts true so the first _measure discards any text view created earlier, for example by
        /// a hover refresh, and rebuilds it with the overflow known at measure time;
        /// _setAutoOverflow sets it again on a change.
        /// </summary>
        private bool _textViewDirty = true;
        private double? textAngle;
        private IPoint textLocation;
        /// <summary>
        /// Starts as a shape built from zeros, so it is not null before layout supplies real
        /// bounds.
        /// </summary>
        private RotatedShape rotatedRectangle = new RotatedShape(0, 0, 0, 0, 0);
        /// <summary>
        /// label等のtextに反映するstyle
        /// ラベルテキストは、
        /// axisの_option.labelStyle
        /// coordinateSystemViewのplotArea.textStyle
        /// coordinateSystemViewのchartConfigView._option.textStyle
        /// の優先順位になる。
        /// ついでに、configOption.labelStyleをホバーで使いたかったら、axisのhoverStyleに設定する
        /// </summary>
        private IStyle2 _textStyle;

        private IStyle2 _hoverTextStyle;

        protected string labelText;

        public List<AggregateValue> Keys { get; private set; }

        protected List<string> textLines; //文単位で自動改行した後のリスト

        private IHierarchyNode parentNode;
        private readonly List<IHierarchyNode> children;

        public AxisLabelView(IAxisView axisView, string label, AggregateValue value, List<AggregateValue> keys, List<string> autoWrapStringList = null)
            : base(axisView)
        {
            _value = value;

            this.labelText = label;
            Keys = keys;
            this.textLines = autoWrapStringList;
            parentNode = null;
            children = new List<IHierarchyNode>();
            // Runs after base(axisView), so _getAxisView() already returns the owning axis when
            // textStyle is seeded.
            InitialiseLabelStyleWithConfigOption();
        }

        public void _setParent(IHierarchyNode parent)
        {
            this.parentNode = parent;
            // Adds this label to the parent's own children list, so both directions of the link
            // are set by one call.
            List<IHierarchyNode> grandParentList = parent._getChildren();
            ArrayExtensions.Push(grandParentList, new IHierarchyNode[] { this });
        }

        public IHierarchyNode _getParent()
        {
            return parentNode;
        }

        public List<IHierarchyNode> _getChildren()
        {
            return children;
        }

        //hoverに伴うstyleの変化（線が太くなるとか）を反映
        protected void RefreshHover()
        {
            _textView()._updateHover(_isHover());
        }

        protected virtual string BuildIdSuffix()
        {
            // The suffix is built from both the value's string form and the label text, so a
            // change in either changes it.
            string t = value.toString() + label;
            return PolygonHelper.SerializeValue(@"" + t);
        }

        public bool hover { get { return _isHover(); } set { _updateHover(value); } }

        public AggregateValue _value { get; private set; }

        public virtual string label { get { return this.labelText; } }

        public double? _getTextAngle()
        {
            return this.textAngle;
        }

        public void _setTextAngle(double? angle)
        {
            this.textAngle = angle;
        }

        public IPoint _getTextLocation()
        {
            return this.textLocation;
        }

        public void _setTextLocation(IPoint location)
        {
            this.textLocation = location;
        }

        public RotatedShape _getRotatedRectangle()
        {
            return this.rotatedRectangle;
        }

        public void _setRotatedRectangle(RotatedShape rectangle)
        {
            // Replaces the stored shape only when equalsWith reports a difference.
            if (!rotatedRectangle.equalsWith(rectangle))
            {
                rotatedRectangle = rectangle;
            }
        }

        private IStyle2 _getHoverTextStyle()
        {
            if (this._hoverTextStyle == null)
            {
                // Built from the resolved base text style with the axis hoverStyle applied over
                // it, then cached so later hover toggles reuse it.
                IStyle2 hoverTextStyle = ShapeStyleCloner._styleCloneMaker._cloneOf(_getTextStyle());
                ChartOptionConverter._applyTextStyleOption(hoverTextStyle, _getAxisView()._getDefinition()._option.hoverStyle);
                this._hoverTextStyle = hoverTextStyle;
            }
            return _hoverTextStyle;
        }

        private IStyle2 _getTextStyle(){

            if (this._textStyle == null)
            {
                // Sources are applied from the widest to the narrowest: config textStyle,
                // plot-area textStyle, then this label's textStyle, followed by fill and line
                // settings from the config, plot-area and axis style options in that same order.
                // The result is cached in _textStyle and is not rebuilt afterwards.
                IStyle2 style = StyleBuilder._buildStyle(null, null, null, null, null, null, null);
                ChartOptionConverter._applyTextStyleOption(style, _getAxisView()._getCoordinateSystemView()._getDefinition()._getDvConfigOption().textStyle);
                ChartOptionConverter._applyTextStyleOption(style, _getAxisView()._getCoordinateSystemView()._getDefinition()._getPlotAreaOption().textStyle);
                ChartOptionConverter._applyTextStyleOption(style, textStyle);
                ChartOptionConverter._applyFillStyleFromStyleOption(style, _getAxisView()._getCoordinateSystemView()._getDefinition()._getDvConfigOption().style);
                ChartOptionConverter._applyFillStyleFromStyleOption(style, _getAxisView()._getCoordinateSystemView()._getDefinition()._getPlotAreaOption().style);
                ChartOptionConverter._applyFillStyleFromStyleOption(style, _getAxisView()._getDefinition()._option.style);
                ChartOptionConverter._applyLineStyleFromStyleOption(style, _getAxisView()._getCoordinateSystemView()._getDefinition()._getDvConfigOption().style);
                ChartOptionConverter._applyLineStyleFromStyleOption(style, _getAxisView()._getCoordinateSystemView()._getDefinition()._getPlotAreaOption().style);
                ChartOptionConverter._applyLineStyleFromStyleOption(style, _getAxisView()._getDefinition()._option.style);
                this._textStyle = style;

            }

            return _textStyle;
        }

        public TextOverflow _textOverflow()
        {
            // Takes the first non-null overflow in this order: label textStyle, autoOverflow,
            // plot-area textStyle, config textStyle, and returns WordWrap when none is set. For
            // example, if only the config sets an overflow but layout has set autoOverflow,
            // autoOverflow wins.
            TextOverflow? overflow = null;
            if (textStyle.overflow != null)
            {
                overflow = textStyle.overflow;
            }
            else if (autoOverflow != null)
            {
                overflow = this.autoOverflow;
            }
            else if (_getAxisView()._getCoordinateSystemView()._getDefinition()._getPlotAreaOption().textStyle.overflow != null)
            {
                overflow = _getAxisView()._getCoordinateSystemView()._getDefinition()._getPlotAreaOption().textStyle.overflow;
            }
            else if (_getAxisView()._getCoordinateSystemView()._getDefinition()._getDvConfigOption().textStyle.overflow != null)
            {
                overflow = _getAxisView()._getCoordinateSystemView()._getDefinition()._getDvConfigOption().textStyle.overflow;
            }
            return EnumHelpers._toNonNullEnum(overflow, TextOverflow.WordWrap);
        }
        private HAlign? _textAlign()
        {
            // Uses the same fallback chain as overflow but with no auto setting and no default, so
            // null is returned when no level sets an alignment.
            HAlign? alignment = textStyle.alignment;

            if (alignment == null)
            {
                alignment = _getAxisView()._getCoordinateSystemView()._getDefinition()._getPlotAreaOption().textStyle.alignment;
            }

            if (alignment == null)
            {
                alignment = _getAxisView()._getCoordinateSystemView()._getDefinition()._getDvConfigOption().textStyle.alignment;
            }
            return alignment;
        }

        public ITextView _textView()
        {
            // Created once and reused; overflow, styles and alignment are read only here, so a
            // later overflow change takes effect only after _measure drops the view through the
            // dirty flag.
            if (this.textView == null)
            {
                /* 文単位の改行が必要なケースは、この時点でautoWrapTextList情報を渡せば解決 */
                this.textView = new ChartTextView(this, label, _textOverflow(), null, HAlign.Center, VAlign.Center,
                _getTextStyle(), _getHoverTextStyle(), _textAlign(), textLines); 
            }
            return textView;
        }

        public IMeasureInfo _measure(IRenderSurface dc, ISize constraintSize)
        {
            // Dropping the view here makes the following _textView() call rebuild it with the
            // current overflow; clearing the flag lets later measures keep that view.
            if (_textViewDirty)
            {
                this.textView = null;
                _textViewDirty = false;
            }
            
            return _textView()._measure(dc, constraintSize);
        }

        public void _layout(IRenderSurface dc, IRectangle rectangle, IRenderState measureResult)
        {
            _textView()._layout(dc, rectangle, measureResult);
        }

        protected override void RenderContent(IRenderSurface dc, IRenderState renderResult)
        {
            // Rotation is applied only when the angle is non-null and non-zero and an anchor point
            // exists; for example, 90 degrees around (10, 20) becomes a rotate matrix of π/2
            // radians about that point. Every other case clears the transform so an earlier
            // rotation does not linger.
            double? textAngle = _getTextAngle();
            IPoint textLocation = _getTextLocation();
            if (textAngle != null)
            {
                if (textAngle == 0)
                {
                    _textView()._transform = null;
                }
                else
                {
                    if (textLocation != null)
                    {
                        IMatrix transform = PointTransforms._buildRotateMatrix(MathHelpers._degreeToRadian((double)textAngle), textLocation);
                        _textView()._transform = transform;
                    }
                    else
                    {
                        _textView()._transform = null;
                    }
                }
            }
            else
            {
                _textView()._transform = null;
            }
         
            _textView()._render(dc, renderResult);

            // After drawing, the rotated bounds are appended to the render result's axis label
            // list.
            ArrayExtensions.Push(renderResult._axisLabels, new RotatedShape[] { _getRotatedRectangle() });
        }

        public override IInterfaceQuery queryInterface(string interfaceName)
        {
            if (interfaceName == @"" + "IAxisLabelView" || interfaceName == @"" + "IAxisLabelView")
            {
                return this;
            }
            return base.queryInterface(interfaceName);
        }

        private void InitialiseLabelStyleWithConfigOption()
        {
            //axisのtextStyleをクローンして_styleに入れる（直接修飾している部分のデフォルト適用）
            TextStyleOptions _style = (TextStyleOptions)(object)TextStyleOptionCloner._textStyleOptionCloneMarker._cloneOf(_getAxisView()._getDefinition()._option.textStyle);
            textStyle = _style;
            //axisのlabelStyleのmerge対象を_styleに適用（axis修飾）
            TextStyleMerger._mergeToInternalTextStyleOption(_style, _getAxisView()._getDefinition()._option.labelStyle);
        }

        public bool _canLabelWrap(ILabelLayoutPolicy textMeasurement, IRenderSurface dc, ISize availableSize)
        {
            // Only the width of availableSize is passed on; its height is not used.
            return textMeasurement._canWordWrap(label, availableSize.width, dc);
        }

        public TextOverflow? _getAutoOverflow()
        {
            return this.autoOverflow;
        }

        public void _setAutoOverflow(TextOverflow? autoOverflow)
        {
            TextOverflow? oldValue = this.autoOverflow;
            TextOverflow? newValue = autoOverflow;
            // Marks the text view dirty only on a real change, so repeated identical calls do not
            // force a rebuild at the next measure.
            if (oldValue != newValue)
            {
                this.autoOverflow = autoOverflow;
                this._textViewDirty = true;
            }
        }
      

        public override PlotElementInfo _hitTest(IPoint point, int zLevel, IPredicate<PlotElementInfo> hitTester)
        {
            // A label on another z level returns null without consulting the base hit test.
            if (_zLevel != zLevel)
            {
                return null;
            }

            RotatedShape shape = this._getRotatedRectangle();
            // A hit needs the point inside the rotated bounds and a visible label; when a tester
            // is given and rejects the hit, null is returned instead of falling through to the
            // base class.
            if (shape != null && GeometryUtils._shapeContainsPoint(shape, point) && _visible)
            {
                PlotElementInfo hitTestItem = new PlotElementInfo(point, this, this, ElementType.Text, null);
                if (hitTester != null && (hitTester == null || !hitTester.predicate(hitTestItem)))
                {
                    return null;
                }

                return hitTestItem;
            }
            return base._hitTest(point, zLevel, hitTester);
        }

        public IAxisView _getAxisView()
        {
            return Owner;
        }

        public bool _isHover()
        {
            return hovered;
        }

        public void _updateHover(bool hover)
        {
            // The text view's hover style is refreshed only when the state actually changes.
            if (this.hovered != hover)
            {
                this.hovered = hover;
                this.RefreshHover();
            }
        }

        public string GetId()
        {
            // Computed once from the axis id plus this label's suffix, then cached.
            if (id == null)
            {
                id = _getAxisView().GetId() + BuildIdSuffix();
            }
            return id;
        }

        public void _applyConditionFormattingRule(IConditionalFormattingRule conditionFormattingRule)
        {
            conditionFormattingRule._evaluate(this);
        }

        public void _afterApplyConditionFormattingRules()
        {
        }

        public void _translate(double left, double top)
        {
            // Moves the label by adjusting Left and Top on the rectangle the text view returns;
            // the rotated bounds used for hit testing are not changed here.
            IRectangle rectangle = _textView()._getRectangle();
            rectangle.Left = rectangle.Left + left;
            rectangle.Top = rectangle.Top + top;
        }

        /// <summary>
        /// 当たり判定用
        /// </summary>
        /// <returns>回転先のshape</returns>
        public IShape _shape()
        {
            return _getRotatedRectangle().clone();
        }

        public AggregateValue value { get { return _value; } }

        public TextStyle textStyle { get; set; }

        public virtual List<IElementView> relatedModels()
        {
            List<IElementView> collectedViews = new List<IElementView>();
            // The position is one-based: the third label in the axis list (index 2) gives
            // matchIndex 3, which must equal a point's x value index.
            int matchIndex = ArrayExtensions.indexOf(_getAxisView()._labelViews(), (IAxisLabelView)this) + 1;
            AggregateValue targetValue = _value;
            IPlotViewBase[] plotViews = _getAxisView()._getCoordinateSystemView()._getPlotViews();

            foreach (IPlotViewBase plotView in plotViews)
            {
                if (plotView is ICartesianPlotView cartesianPlotView)
                {
                    cartesianPlotView._traverseCartesianGroupView<IEventState>((groupView, groupState) =>
                    {
                        groupView._traverseCartesianSeriesView<IEventState>((seriesView, seriesState) =>
                        {
                            foreach (ICartesianPointView pointView in seriesView._getCartesianPointViews())
                            {
                                double? xValueIndex = pointView._getXValueIndex();
                                // A point matches only when its X value is the same reference as
                                // this label's value and its x index equals matchIndex.
                                if (PolygonHelper.AreSameReference(pointView._getXValue(), targetValue) && xValueIndex == matchIndex)
                                {
                                    ArrayExtensions.Push(collectedViews, new IElementView[] { pointView });
                                }
                            }
                        }, null);
                    }, null);
                }
            }
            return collectedViews;
        }

        /// <summary>
        /// Each access builds a new list holding a fresh clone of the rotated bounds.
        /// </summary>
        public List<IShape> shapes => new List<IShape> {this._shape()};
        public ElementType ElementType => ElementType.Text;
        public IElementView parent => this._getAxisView();
    }
}
