/*
 * Lays out, scrolls, draws and hit-tests a group of legend views that share one legend layer of a
 * chart plot area. The constructor makes this group the parent of each child view. Layout then
 * clamps the bounds, computes an alignment offset from the children's margins, fits and measures
 * each child, and lets the subclass place items through LayoutItems. It then sends every child
 * through an orientation-specific layout engine, recording the child's original measured size in
 * the render state. After each content layout, a scrollbar manager is rebuilt when _canScroll
 * allows it, and dispose releases that manager along with every child.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    using System.Collections.Generic;
    using GrapeCity.DataVisualization.Chart;
    /// <summary>
    /// Subclasses supply the orientation through _isVertical and the item placement through
    /// LayoutItems; everything else here branches on those two.
    /// </summary>
    internal abstract class LegendViewBase2 : ScrollableChartElement<ILegendLayerView>, ILegendListView, IRectangleView, IView, IInterfaceQuery, ILayoutable, IDisposableView, IScrollHost
    {
        /// <summary>
        /// Decoded once in the constructor and handed out unchanged by GetGroupName.
        /// </summary>
        private readonly string groupName;

        /// <summary>
        /// Smallest overflow, meaning logical size minus clip size, that _canScroll treats as worth
        /// scrolling.
        /// </summary>
        private readonly double scrollTolerance;

        /// <summary>
        /// Chooses the layout engine, the alignment attribute used for bucketing, and which axis
        /// ApplyGroupSize constrains.
        /// </summary>
        protected abstract bool _isVertical();
        /// <summary>
        /// Receives the raw measured sizes, the group-adjusted sizes (both indexed like the views),
        /// the views, the clamped bounds and the alignment offset; it runs before the layout-engine
        /// pass.
        /// </summary>
        protected abstract void LayoutItems(List<ISize> p0, List<ISize> p1, List<ILegendView> p2, IRectangle p3, double p4);

        /// <summary>
        /// Holds the caller's list itself, since the constructor assigns it, so later changes to
        /// that list change what is laid out, drawn and disposed.
        /// </summary>
        private readonly List<ILegendView> legendViews;
        /// <summary>
        /// Null whenever the last layout found nothing to scroll; otherwise it is owned here and
        /// disposed before it is replaced.
        /// </summary>
        private IScrollable scrollbarManager;

        public LegendViewBase2(ILegendLayerView layerView, List<ILegendView> views) : base(layerView)
        {
            groupName = TextResources.DecodeText("", 61553);
            scrollTolerance = ChartDataLoader.GetDoubleValue(29);
            legendViews = views;
            foreach (var view in views)
            {
                // Registers this group as each child's parent before any layout runs.
                view._internalParentView(this);
            }
        }

        public IPlotView2 _getPlotAreaView()
        {
            return _getLegendLayerView()._getPlotAreaView();
        }

        protected IRectangle GetClipRectangle()
        {
            // The part of this element that lies inside the plot area; it is used by the scroll
            // check, by scrollbar creation and by hit testing.
            return RectangleUtil._intersectionOfRectangle(_getPlotAreaView()._getRectangle(), _getRectangle());
        }

        public List<ILegendView> _legendViews()
        {
            return legendViews;
        }

        protected override string GetGroupName()
        {
            return groupName;
        }

        protected bool IsWrapping()
        {
            // Precedence runs from the plot-area legend option, to the DV config legend option, to
            // a loaded default; the first non-null setting wins.
            var wrapping = _getPlotAreaView()._getDefinition()._plotAreaOption.legend.wrapping;
            if (wrapping != null)
            {
                return wrapping.Value;
            }
            wrapping = _getPlotAreaView()._getDefinition()._getDvConfigOption().legend.wrapping;
            if (wrapping != null)
            {
                return wrapping.Value;
            }
            return ChartDataLoader.GetIntValue(1) != 0;
        }

        public double? _groupWidth()
        {
            // Each child's width option is resolved to a number: one dimension type is multiplied
            // by the plot-area width (value 0.25 on a 400-wide plot gives 100), another is taken
            // as is. The largest result is kept.
            var maxWidths = ArrayExtensions.Map<Dimension, ILegendView>(_legendViews(), view => view._option.width);
            double? maxWidth = null;
            foreach (var dimension in maxWidths)
            {
                if (dimension == null)
                {
                    continue;
                }
                double? value = null;
                if ((int)dimension.type == ChartDataLoader.GetIntValue(3))
                {
                    value = dimension.value * _getPlotAreaView()._getRectangle().width;
                }
                else if ((int)dimension.type == ChartDataLoader.GetIntValue(14))
                {
                    value = dimension.value;
                }
                // The first non-null dimension seeds the result; a dimension matching neither type
                // contributes a null value.
                if (maxWidth == null)
                {
                    maxWidth = value;
                }
                else
                {
                    maxWidth = MathHelper.max(maxWidth, value);
                }
            }
            return maxWidth;
        }

        public double? _groupMaxWidth()
        {
            // Same resolution as _groupWidth, but the results are combined with MathHelper.min, so
            // the tightest maximum width among the children wins.
            var options = ArrayExtensions.Map<Dimension, ILegendView>(_legendViews(), view => view._option.maxWidth);
            double? maxOfMaxWidth = null;
            foreach (var dimension in options)
            {
                if (dimension == null)
                {
                    continue;
                }
                double? target = null;
                if ((int)dimension.type == ChartDataLoader.GetIntValue(3))
                {
                    target = dimension.value * _getPlotAreaView()._getRectangle().width;
                }
                else if ((int)dimension.type == ChartDataLoader.GetIntValue(14))
                {
                    target = dimension.value;
                }
                if (maxOfMaxWidth == null)
                {
                    maxOfMaxWidth = target;
                }
                else
                {
                    maxOfMaxWidth = MathHelper.min(maxOfMaxWidth, target);
                }
            }
            return maxOfMaxWidth;
        }

        public double? _groupHeight()
        {
            // Same as _groupWidth, but scaled by the plot-area height and applied to each child's
            // height option.
            var options = ArrayExtensions.Map<Dimension, ILegendView>(_legendViews(), view => view._option.height);
            double? maxHeight = null;
            foreach (var dimension in options)
            {
                if (dimension == null)
                {
                    continue;
                }
                double? value = null;
                if ((int)dimension.type == ChartDataLoader.GetIntValue(3))
                {
                    value = dimension.value * _getPlotAreaView()._getRectangle().height;
                }
                else if ((int)dimension.type == ChartDataLoader.GetIntValue(14))
                {
                    value = dimension.value;
                }
                if (maxHeight == null)
                {
                    maxHeight = value;
                }
                else
                {
                    maxHeight = MathHelper.max(maxHeight, value);
                }
            }
            return maxHeight;
        }

        public double? _groupMaxHeight()
        {
            // Resolved against the plot-area height; unlike _groupMaxWidth, this combines results
            // with MathHelper.max.
            var maxHeights = ArrayExtensions.Map<Dimension, ILegendView>(_legendViews(), view => view._option.maxHeight);
            double? maxOfMaxHeight = null;
            foreach (var dimension in maxHeights)
            {
                if (dimension == null)
                {
                    continue;
                }
                double? value = null;
                if ((int)dimension.type == ChartDataLoader.GetIntValue(3))
                {
                    value = dimension.value * _getPlotAreaView()._getRectangle().height;
                }
                else if ((int)dimension.type == ChartDataLoader.GetIntValue(14))
                {
                    value = dimension.value;
                }
                if (maxOfMaxHeight == null)
                {
                    maxOfMaxHeight = value;
                }
                else
                {
                    maxOfMaxHeight = MathHelper.max(maxOfMaxHeight, value);
                }
            }
            return maxOfMaxHeight;
        }

        protected bool HasMultipleViews()
        {
            // Compares the child count with a loaded constant; ApplyGroupSize and _canScroll both
            // branch on this.
            return _legendViews().Count > ChartDataLoader.GetIntValue(1);
        }

        public override bool _canScroll()
        {
            // When the base class refuses, the result is a loaded constant and no sizes are
            // examined.
            if (!base._canScroll())
            {
                return ChartDataLoader.GetIntValue(0) != 0;
            }

            // Overflow is checked only for multiple views; a single view falls through to the
            // constant result at the end.
            if (HasMultipleViews())
            {
                var clip = GetClipRectangle();
                var logicSize = _getLogicSize();
                // Example: logical width 520, clip width 500 and tolerance 10 give an overflow of
                // 20, which meets the tolerance.
                if (logicSize.width - clip.width >= scrollTolerance)
                {
                    return ChartDataLoader.GetIntValue(1) != 0;
                }
                // Vertical overflow is encoded as 0 when it reaches the tolerance and 1 when it
                // does not, and that number is compared with a loaded constant.
                return (!(logicSize.height - clip.height >= scrollTolerance) ? 1 : 0) == ChartDataLoader.GetIntValue(0);
            }
            return ChartDataLoader.GetIntValue(0) != 0;
        }

        protected override void LayoutContent(IRenderSurface surface, IRectangle bounds, IRenderState state)
        {
            base.LayoutContent(surface, bounds, state);
            if (scrollbarManager != null)
            {
                // The previous manager is disposed on every layout, so at most one exists at a
                // time.
                scrollbarManager.dispose();
                scrollbarManager = null;
            }
            if (_canScroll())
            {
                scrollbarManager = new ScrollbarManager(this);
            }
        }

        protected override void LayoutChildren(IRenderSurface surface, IRectangle bounds, IRenderState state)
        {
            // Works on a copy so the caller's rectangle is not altered by the clamping below.
            bounds = bounds.clone();
            // Each dimension is raised to at least a loaded minimum before sizes are fitted.
            if (bounds.width < ChartDataLoader.GetDoubleValue(0))
            {
                bounds.width = ChartDataLoader.GetDoubleValue(0);
            }
            if (bounds.height < ChartDataLoader.GetDoubleValue(0))
            {
                bounds.height = ChartDataLoader.GetDoubleValue(0);
            }
            var legendViews = _legendViews();

            // The offset is computed once and shared by LegendSizeLayout and LayoutItems, so both
            // see the same alignment space.
            var offset = GetAlignmentOffset(legendViews, _isVertical());

            var sizeLayout = new LegendSizeLayout(CloneItemSize(bounds.Size), _isVertical(), offset);
            sizeLayout.fit(surface, legendViews);

            // Measuring happens after fit; the result pairs the raw sizes with the sizes after
            // ApplyGroupSize.
            var sizes = MeasureLegendViews(legendViews, surface);
            var originalSizes = sizes[ChartDataLoader.GetIntValue(0)];
            var adjustedSizes = sizes[ChartDataLoader.GetIntValue(1)];

            LayoutItems(originalSizes, adjustedSizes, legendViews, bounds, offset);

            var layoutEngine = CreateLayoutEngine(_getRectangle());

            // Each rectangle starts at the loaded origin with its adjusted size, and the layout
            // engine then moves it into place.
            var rectangles = ArrayExtensions.Map<IRectangle, ISize>(adjustedSizes, size => new Rectangle(ChartDataLoader.GetDoubleValue(0), ChartDataLoader.GetDoubleValue(0), size.width, size.height));

            var count = legendViews.Count;
            // Views are pushed in list order, so rectangles[i] remains the slot of legendViews[i].
            for (var i = ChartDataLoader.GetIntValue(0); i < count; i += ChartDataLoader.GetIntValue(1))
            {
                layoutEngine.Push(legendViews[i], rectangles[i]);
            }

            layoutEngine.layout();

            for (var j = ChartDataLoader.GetIntValue(0); j < count; j += ChartDataLoader.GetIntValue(1))
            {
                var rectangle = rectangles[j];
                // The original size is exposed only while that child lays itself out and is
                // cleared afterward, so no child sees another child's value.
                state._originalLegendSize = originalSizes[j];
                legendViews[j]._layout(surface, rectangle, state);
                state._originalLegendSize = null;
            }
        }

        /// <summary>
        /// Hook that lets subclasses change the available size before it is given to
        /// LegendSizeLayout.
        /// </summary>
        protected virtual ISize CloneItemSize(ISize size)
        {
            return size.clone();
        }

        private ILegendLayoutEngine CreateLayoutEngine(IRectangle rectangle)
        {
            if (_isVertical())
            {
                return new VerticalAlignment(rectangle);
            }
            return new LegendItemLayout(rectangle);
        }

        /// <summary>
        /// Works on a clone and constrains only the axis across the flow: width when vertical,
        /// height otherwise. With multiple views the clone is returned unconstrained.
        /// </summary>
        protected virtual ISize ApplyGroupSize(ISize size, LegendOption3 option)
        {
            var legendWidth = size.clone();
            if (HasMultipleViews())
            {
                return legendWidth;
            }

            if (_isVertical())
            {
                var width = _groupWidth();
                var maxWidth = _groupMaxWidth();
                if (maxWidth != null)
                {
                    // A group maximum caps the measured width (measured 180 with a max of 150
                    // gives 150). Only without a maximum does a fixed width replace the measured
                    // value (width 120 gives 120, even if the measured width is larger).
                    legendWidth.width = MathHelper.smaller(legendWidth.width, maxWidth.Value);
                }
                else if (width != null)
                {
                    legendWidth.width = width.Value;
                }
            }
            else
            {
                var height = _groupHeight();
                var maxHeight = _groupMaxHeight();
                if (maxHeight != null)
                {
                    legendWidth.height = MathHelper.smaller(legendWidth.height, maxHeight.Value);
                }
                else if (height != null)
                {
                    legendWidth.height = height.Value;
                }
            }
            return legendWidth;
        }

        private List<List<ISize>> MeasureLegendViews(List<ILegendView> views, IRenderSurface surface)
        {
            var originalSizes = new List<ISize>();
            var adjustedSizes = new List<ISize>();
            var count = views.Count;

            for (var i = ChartDataLoader.GetIntValue(0); i < count; i += ChartDataLoader.GetIntValue(1))
            {
                var view = views[i];
                // Every view is measured against the same loaded square region, so the sizes do
                // not depend on the current bounds.
                var size = view._measure(surface, new RegionSize(ChartDataLoader.GetDoubleValue(39), ChartDataLoader.GetDoubleValue(39))).Size;
                ArrayExtensions.Push(originalSizes, size);
                size = ApplyGroupSize(size, view._option);
                ArrayExtensions.Push(adjustedSizes, size);
            }
            // Index 0 holds the raw sizes and index 1 the adjusted sizes, matching how
            // LayoutChildren unpacks them.
            return new List<List<ISize>>() { originalSizes, adjustedSizes };
        }

        private double GetAlignIndex(ILegendView view)
        {
            if (_isVertical())
            {
                // The result selects one of the three buckets in GetAlignmentOffset: the vertical
                // alignment picks the bucket when vertical, the horizontal alignment otherwise.
                return VerticalAlignment.GetBucketIndex(view._option.vAlign);
            }
            return LegendItemLayout.GetAlignFactor(view._option.hAlign);
        }

        private double GetAlignmentOffset(List<ILegendView> views, bool isVertical)
        {
            var groups = new List<List<ILegendView>>()
            {
                new List<ILegendView>(), new List<ILegendView>(), new List<ILegendView>()
            };
            foreach (var view in views)
            {
                ArrayExtensions.Push(ArrayExtensions.Get(groups, GetAlignIndex(view)), view);
            }
            // One bucket is reversed before flattening, which changes the margin order handed to
            // AlignmentGroupLayout.
            ArrayExtensions.reverse(groups[ChartDataLoader.GetIntValue(3)]);
            var ordered = new List<ILegendView>();
            foreach (var group in groups)
            {
                // Flattens the buckets in bucket order into a single list.
                ArrayExtensions.Push(ordered, ArrayExtensions.toArray(group));
            }
            var groupLayout = new AlignmentGroupLayout(ArrayExtensions.Map<Margin, ILegendView>(ordered, view => view._margin()), isVertical);
            // The total of the children's margins in that order becomes the offset used by the
            // size fit and by LayoutItems.
            return groupLayout.total();
        }

        protected override void DrawOverlay(IRenderSurface surface, IRectangle bounds, IRenderState state)
        {
            foreach (var view in legendViews)
            {
                // Views whose position matches this loaded constant are skipped here and in
                // HitTestOffset alike.
                if ((int)view._position() == ChartDataLoader.GetIntValue(21))
                {
                    continue;
                }
                view._render(surface, state);
            }
        }

        public override ISize _getLogicSize()
        {
            var rc = _getRectangle();
            var legendViews = _legendViews();
            if (legendViews.Count == 0)
            {
                // With no children the logical size is empty, which keeps _canScroll from seeing
                // overflow in this state.
                return new RegionSize(ChartDataLoader.GetDoubleValue(0), ChartDataLoader.GetDoubleValue(0));
            }
            // Starts from a loaded floor and grows to the farthest right or bottom edge plus
            // margin, measured from this element's top-left. Example: left 10, a child right of 90
            // and a right margin of 5 give a width of 85.
            var width = ChartDataLoader.GetDoubleValue(33);
            var height = ChartDataLoader.GetDoubleValue(33);
            var x = rc.Left;
            var y = rc.Top;
            foreach (var view in legendViews)
            {
                var eR = view._getRectangle();
                var m = view._margin();
                width = MathHelper.larger(width, eR.right + m.right - x);
                height = MathHelper.larger(height, eR.bottom + m.bottom - y);
            }
            return new RegionSize(width, height);
        }

        protected override PlotElementInfo HitTestOffset(IPoint point, int flags, IPredicate<PlotElementInfo> predicate)
        {
            // Children are tested in reverse order, so the one drawn last is hit first; the first
            // non-null hit is returned, otherwise the base class is asked.
            foreach (var legendView in ArrayExtensions.reverse(ArrayExtensions.concat(legendViews)))
            {
                if ((int)legendView._position() == ChartDataLoader.GetIntValue(21))
                {
                    continue;
                }
                PlotElementInfo f = legendView._hitTest(point, flags, predicate);
                if (f == null)
                {
                    continue;
                }
                return f;
            }
            return base.HitTestOffset(point, flags, predicate);
        }

        public ILegendLayerView _getLegendLayerView()
        {
            // Owner is the layer view given to the constructor.
            return Owner;
        }

        public IScrollbar _createScrollbar(Orientation orientation)
        {
            // Returns null when the plot area's DV view has no DOM manager, and then no scrollbar
            // is built.
            var dom = ControlService._domManager(_getPlotAreaView().GetDvView());
            if (dom != null)
            {
                return ScrollbarBuilder._buildScrollbar(orientation, GetClipRectangle(), _getLogicSize(), dom);
            }
            return null;
        }

        public bool _isHitTested(double x, double y)
        {
            // Points outside the plot-area-clipped rectangle never count as inside this legend.
            return GetClipRectangle().contains(new Point2D(x, y));
        }

        public void dispose()
        {
            // The scrollbar manager is released first, then every child in the shared list.
            if (scrollbarManager != null)
            {
                scrollbarManager.dispose();
                scrollbarManager = null;
            }
            foreach (var v in _legendViews())
            {
                v.dispose();
            }
        }

    }
}
