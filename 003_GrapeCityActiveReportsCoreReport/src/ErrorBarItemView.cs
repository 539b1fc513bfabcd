/*
 * Draws and hit-tests the error bar for one chart data point as up to two stroked shapes, a plus
 * side and a minus side, held in two content boxes. The owning overlay supplies the direction
 * option, orientation and base style, and the wrapped error bar value supplies the plus, minus and
 * join amounts. _bindPointView must run first: it creates both boxes and records the attached
 * point view only when both boxes bind to one shared attachment agent. LayoutContent,
 * RenderContent and _hitTest then act only while the item counts as attached, and only on the side
 * or sides that the direction option selects.
 */
using GrapeCity.DataVisualization.Options;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal abstract partial class ErrorBarItemView : OverlayElementBase<IErrorBarOverlay>, IErrorBarPointView, IChartElement, IOverlayView2, IView, IInterfaceQuery, IHoverable, IIdentifiable, IConditionalFormattingHost, IElementView, IChartBinding, IErrorBarOverlay2, IOverlayItem
    {
        /// <summary>
        /// Both boxes stay null until _bindPointView creates them, so layout, render and the hit
        /// test need it to have run before they touch them.
        /// </summary>
        protected ContentBox<IShapeGeometry> plusItems;
        protected ContentBox<IShapeGeometry> minusItems;
        private readonly ICartesianPointView pointView;
        /// <summary>
        /// Source of the plus, minus and join amounts; _updateData swaps in a new value, while the
        /// positive and negative setters write through to the current one.
        /// </summary>
        private IErrorBarValue variability;
        /// <summary>
        /// When true, RenderContent draws nothing and _hitTest returns null, though LayoutContent
        /// still lays the shapes out.
        /// </summary>
        private bool filtered;
        public ErrorBarItemView(IErrorBarOverlay overlay, GroupView groupView, IErrorBarValue value, ICartesianPointView pointView) : base(overlay, groupView)
        {
            // The starting filter state comes from the shared loader value rather than a literal.
            _filtered = ChartDataLoader.GetIntValue(0) != 0;
            variability = value;
            this.pointView = pointView;
        }
        public override ElementType ElementType
        {
            get
            {
                return (ElementType)ChartDataLoader.GetIntValue(37);
            }
        }
        public IErrorBarValue _varibility()
        {
            return variability;
        }
        public ICartesianPointView _pointView()
        {
            return pointView;
        }
        public bool _filtered
        {
            get { return filtered; }
            set { filtered = value; }
        }
        /// <summary>
        /// The check is made on the attached point view, not on the constructor's pointView, so the
        /// result reflects whether binding succeeded. A Cartesian point view counts as attached,
        /// any other chart point view does not, and with no chart point view, including none at
        /// all, the loader value decides.
        /// </summary>
        public bool _attached()
        {
            if (attachedPointView is IChartPointView)
            {
                return attachedPointView is ICartesianPointView;
            }
            return ChartDataLoader.GetIntValue(0) != 0;
        }
        public IErrorBarOverlay _errorBarOverlayView()
        {
            return Owner;
        }
        public double? positive
        {
            get
            {
                // Returns null when the direction option is Minus, so consumers see no plus amount
                // for a minus-only bar even if the stored value has one.
                if (_errorBarOverlayView()._erroBarDefinition()._getErrorBarOption().direction == ErrorBarDirection.Minus)
                {
                    return null;
                }
                return _varibility().Plus;
            }
            set
            {
                _varibility().setPlus(value);
            }
        }
        public double? negative
        {
            get
            {
                // Mirrors positive: a Plus-only direction hides the stored minus amount by
                // returning null.
                if (_errorBarOverlayView()._erroBarDefinition()._getErrorBarOption().direction == ErrorBarDirection.Plus)
                {
                    return null;
                }
                return _varibility().minus;
            }
            set
            {
                _varibility().setMinus(value);
            }
        }
        public ErrorBarOrientation orientation
        {
            get
            {
                // Orientation is not stored per item; every read asks the overlay, which resolves
                // Auto against the axis swap.
                if (!_errorBarOverlayView()._isVertical())
                {
                    return ErrorBarOrientation.Horizontal;
                }
                return ErrorBarOrientation.Vertical;
            }
        }
        public void _updateData(IErrorBarValue value)
        {
            variability = value;
        }
        protected override void LayoutContent(IRenderSurface surface, IRenderState state)
        {
            // Layout does nothing until binding has succeeded.
            if (_attached())
            {
                plusItems.Init();
                // The minus box is initialised, and the subclass's EnsureInitialized hook called,
                // only when the value carries a join amount; the plus box is initialised on every
                // attached layout.
                double? join = _varibility().JoinValue;
                if (join.HasValue)
                {
                    minusItems.Init();
                    EnsureInitialized();
                }
                // Each selected side is styled and laid out in turn, plus before minus when the
                // direction is Both.
                var direction = _errorBarOverlayView()._erroBarDefinition()._getErrorBarOption().direction;
                switch (direction)
                {
                    case ErrorBarDirection.Plus:
                        LayoutItems(plusItems, surface, state);
                        break;
                    case ErrorBarDirection.Minus:
                        LayoutItems(minusItems, surface, state);
                        break;
                    case ErrorBarDirection.Both:
                        LayoutItems(plusItems, surface, state);
                        LayoutItems(minusItems, surface, state);
                        break;
                }
            }
        }
        private void LayoutItems(ContentBox<IShapeGeometry> items, IRenderSurface surface, IRenderState state)
        {
            ApplyStyle(items);
            items._layout(surface, state);
        }
        /// <summary>
        /// A fresh clone of the overlay's cached annotation style is made on every call, so the
        /// per-point changes below are made on the clone and not on the cached style. The clone is
        /// handed to the annotation first and the data point style options are applied to it
        /// afterwards.
        /// </summary>
        private void ApplyStyle(IAnnotation annotation)
        {
            var style = ShapeStyleCloner._styleCloneMaker._cloneOf(_errorBarOverlayView()._annotationStyle());
            annotation._applyCustomStyle(style);
            ChartOptionConverter._applyDataPointStyleOption(style, internalStyleModel);
        }
        public override bool _isVisible()
        {
            // A bound point view that is hidden overrides the base visibility, and the loader
            // value is returned instead. Without a bound view, or with a visible one, the base
            // result stands.
            var view = attachedPointView;
            if (view != null)
            {
                if (!view._isVisible())
                {
                    return ChartDataLoader.GetIntValue(0) != 0;
                }
            }
            return base._isVisible();
        }
        protected override void RenderContent(IRenderSurface surface, IRenderState state)
        {
            if (_attached())
            {
                // The same direction switch as in LayoutContent picks which boxes to draw, so both
                // switches must stay in step with each other.
                if (!_filtered)
                {
                    var direction = _errorBarOverlayView()._erroBarDefinition()._getErrorBarOption().direction;
                    switch (direction)
                    {
                        case ErrorBarDirection.Plus:
                            RenderItems(plusItems, surface, state);
                            break;
                        case ErrorBarDirection.Minus:
                            RenderItems(minusItems, surface, state);
                            break;
                        case ErrorBarDirection.Both:
                            RenderItems(plusItems, surface, state);
                            RenderItems(minusItems, surface, state);
                            break;
                    }
                }
            }
        }
        private void RenderItems(ContentBox<IShapeGeometry> items, IRenderSurface surface, IRenderState state)
        {
            items._render(surface, state);
        }
        public override PlotElementInfo _hitTest(IPoint point, int zLevel, IPredicate<PlotElementInfo> filter)
        {
            // Items on other z-levels are rejected before any geometry is tested.
            if (_zLevel != zLevel) return null;
            if (_attached())
            {
                if (!_filtered)
                {
                    if (_isVisible())
                    {
                        var direction = _errorBarOverlayView()._erroBarDefinition()._getErrorBarOption().direction;
                        // The plus stroke is tested before the minus one, so where the strokes
                        // overlap under the point, the plus hit is returned.
                        if (direction == ErrorBarDirection.Both || direction == ErrorBarDirection.Plus)
                        {
                            ContentBox<IShapeGeometry> plus = plusItems;
                            if (plus != null)
                            {
                                if (plus._containStroke(point))
                                {
                                    var plusHit = new PlotElementInfo(point, this, this, (ElementType)ChartDataLoader.GetIntValue(33), null);
                                    if (filter != null)
                                    {
                                        // A hit the filter rejects returns null at once, without
                                        // going on to test the minus stroke.
                                        if (!filter.predicate(plusHit))
                                        {
                                            return null;
                                        }
                                    }
                                    return plusHit;
                                }
                            }
                        }
                        if (direction == ErrorBarDirection.Both || direction == ErrorBarDirection.Minus)
                        {
                            ContentBox<IShapeGeometry> minus = minusItems;
                            if (minus != null)
                            {
                                if (minus._containStroke(point))
                                {
                                    // Both sides report the same element type and this same item,
                                    // so a caller cannot tell from the result which side was hit.
                                    var minusHit = new PlotElementInfo(point, this, this, (ElementType)ChartDataLoader.GetIntValue(33), null);
                                    if (filter != null)
                                    {
                                        if (!filter.predicate(minusHit))
                                        {
                                            return null;
                                        }
                                    }
                                    return minusHit;
                                }
                            }
                        }
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Supplied by subclasses; one manager is created per bind call and shared by the agent
        /// groups of both boxes.
        /// </summary>
        protected abstract AttachmentAgentManager CreateAttachmentAgentManager(ICartesianPointView pointView);
        public override IInterfaceQuery queryInterface(string name)
        {
            if (name == TextResources.DecodeText("", 59833))
            {
                return this;
            }
            return base.queryInterface(name);
        }
        /// <summary>
        /// Subclass hook that LayoutContent calls only when a join amount is present, after the
        /// minus box has been initialised.
        /// </summary>
        protected abstract void EnsureInitialized();
        /// <summary>
        /// Does nothing when no point view was given, leaving both boxes null and the item
        /// unattached. Each call replaces both boxes with new ones.
        /// </summary>
        public void _bindPointView()
        {
            if (pointView != null)
            {
                plusItems = new ContentBox<IShapeGeometry>(null, null, null);
                minusItems = new ContentBox<IShapeGeometry>(null, null, null);
                AttachmentAgentManager manager = CreateAttachmentAgentManager(pointView);
                IAttachmentAgent plusAgent = plusItems.Bind(new AttachmentAgentGroup(manager, this));
                IAttachmentAgent minusAgent = minusItems.Bind(new AttachmentAgentGroup(manager, this));
                // Binding counts only when both boxes return the same non-null agent; only then is
                // the agent notified and attachedPointView set, which is what _attached later
                // checks.
                if (plusAgent != null && plusAgent == minusAgent)
                {
                    plusAgent._onAttached(this);
                    attachedPointView = pointView;
                }
            }
        }
        public override void _runConditionalFormatRules()
        {
            base._runConditionalFormatRules();
            // Conditional formatting may override the plus amount: the style value under a named
            // key is read with a loader-supplied default and converted to a number or null.
            var plusValue = NullableConversions._toNumberOrNull(GetStyleValue(TextResources.DecodeText("", 62553), ChartDataLoader.GetDoubleValue(2), ChartDataLoader.GetIntValue(0) != 0));
            // A result is kept when it is not NaN or when its type name matches the given text,
            // and it is written through the positive setter into the stored value.
            if (!DoubleHelper.isNaN(plusValue) || DoubleHelper.TypeOf(plusValue) == TextResources.DecodeText("", 62929))
            {
                positive = plusValue;
            }
            // The minus amount is handled the same way as the plus amount, through its own style
            // key and the negative setter.
            var minusValue = NullableConversions._toNumberOrNull(GetStyleValue(TextResources.DecodeText("", 57901), ChartDataLoader.GetDoubleValue(2), ChartDataLoader.GetIntValue(0) != 0));
            if (!DoubleHelper.isNaN(minusValue) || DoubleHelper.TypeOf(minusValue) == TextResources.DecodeText("", 62929))
            {
                negative = minusValue;
            }
        }
    }
}
