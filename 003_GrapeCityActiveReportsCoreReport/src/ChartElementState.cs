/*
 * Holds per-render chart state and makes chart elements scrollable. ChartElementState carries
 * label lists, layout rectangles and flags used during rendering, plus a list of interface-query
 * contexts that are asked in reverse list order. TextLayoutOptions bundles a width limit, an
 * overflow mode and a measured text style, all fixed at construction. ScrollableChartElement keeps
 * X and Y offsets that layout resets to zero. It renders its content into a clipped scroll layer
 * built from those offsets, shifts hit-test points by them, and pushes later offset changes to
 * that layer.
 */
using System;
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  /// <summary>
  /// Mutable bag of rendering state that also answers interface queries by delegating to its pushed
  /// contexts.
  /// </summary>
  internal class ChartElementState : IRenderState, IInterfaceQuery {
    /// <summary>
    /// Every list starts empty and every optional reference starts null, so callers can add to the
    /// lists without null checks; each instance gets its own lists.
    /// </summary>
    public ChartElementState()
      : base() {
      mContexts = new List<IInterfaceQuery>();
      _labels = new List<RotatedShape>();
      _axisLabels = new List<RotatedShape>();
      _legendsLabels = new List<IRectangle>();
      _headerLabels = new List<IRectangle>();
      _footerLabels = new List<IRectangle>();
      _tmpAxisLabels = new List<RotatedShape>();
      apiSelectedStyle = null;
      _dataLabelClipRectangle = null;
      _innerPlotAreaRect = null;
      _plotsMarginRectangle = null;
      _textAnnotationSymbolRect = null;
      _originalLegendSize = null;
      _legendSymbolSize = null;
      _lineCartesianCoordinateSystemContent = null;
      _otherSideRect = null;
      _radialAngle = null;
      _scrollableViewZIndex = 0;
      _ignored = false;
      _renderLabel = false;
      hasSelectionInPlotArea = false;
      _checkOverlap = false;
      _hovered = false;
      selected = false;
      _altStyle = false;
      _fTextOverlay = false;
      _ignoreWrap = false;
      _currentZLevel = 0;
      _zLevels = new List<int>();
      _interactionStyle = null;
      _strokeWidth = null;
      _isLowerSame = false;
    }
    /// <summary>
    /// Context stack filled by _pushContext, emptied by _popContext and consulted by
    /// queryInterface.
    /// </summary>
    private List<IInterfaceQuery> mContexts;

    public List<RotatedShape> _labels { get { return mLabels; } set { mLabels = value; } } List<RotatedShape> mLabels;
    public List<RotatedShape> _axisLabels { get { return mAxisLabels; } set { mAxisLabels = value; } } List<RotatedShape> mAxisLabels;
    public List<IRectangle> _legendsLabels { get { return mLegendsLabels; } set { mLegendsLabels = value; } } List<IRectangle> mLegendsLabels;
    public List<IRectangle> _headerLabels { get { return mHeaderLabels; } set { mHeaderLabels = value; } } List<IRectangle> mHeaderLabels;
    public List<IRectangle> _footerLabels { get { return mFooterLabels; } set { mFooterLabels = value; } } List<IRectangle> mFooterLabels;
    public List<RotatedShape> _tmpAxisLabels { get { return mTmpAxisLabels; } set { mTmpAxisLabels = value; } } List<RotatedShape> mTmpAxisLabels;
    public ISelectionStyleOption apiSelectedStyle { get { return mApiSelectedStyle; } set { mApiSelectedStyle = value; } } ISelectionStyleOption mApiSelectedStyle;
    public IRectangle _dataLabelClipRectangle { get { return mDataLabelClipRectangle; } set { mDataLabelClipRectangle = value; } } IRectangle mDataLabelClipRectangle;
    public IRectangle _innerPlotAreaRect { get { return mInnerPlotAreaRect; } set { mInnerPlotAreaRect = value; } } IRectangle mInnerPlotAreaRect;
    public IRectangle _plotsMarginRectangle { get { return mPlotsMarginRectangle; } set { mPlotsMarginRectangle = value; } } IRectangle mPlotsMarginRectangle;
    public IRectangle _textAnnotationSymbolRect { get { return mTextAnnotationSymbolRect; } set { mTextAnnotationSymbolRect = value; } } IRectangle mTextAnnotationSymbolRect;
    public ISize _originalLegendSize { get { return mOriginalLegendSize; } set { mOriginalLegendSize = value; } } ISize mOriginalLegendSize;
    public ISize _legendSymbolSize { get { return mLegendSymbolSize; } set { mLegendSymbolSize = value; } } ISize mLegendSymbolSize;
    public IRectangle _lineCartesianCoordinateSystemContent { get { return mLineCartesianCoordinateSystemContent; } set { mLineCartesianCoordinateSystemContent = value; } } IRectangle mLineCartesianCoordinateSystemContent;
    public IRectangle _otherSideRect { get { return mOtherSideRect; } set { mOtherSideRect = value; } } IRectangle mOtherSideRect;
    public double? _radialAngle { get { return mRadialAngle; } set { mRadialAngle = value; } } double? mRadialAngle;
    public bool _ignored { get { return mIgnored; } set { mIgnored = value; } } bool mIgnored;
    public bool _renderLabel { get { return mRenderLabel; } set { mRenderLabel = value; } } bool mRenderLabel;
    public bool hasSelectionInPlotArea { get { return mHasSelectionInPlotArea; } set { mHasSelectionInPlotArea = value; } } bool mHasSelectionInPlotArea;
    public bool _checkOverlap { get { return mCheckOverlap; } set { mCheckOverlap = value; } } bool mCheckOverlap;
    public bool _hovered { get { return mHovered; } set { mHovered = value; } } bool mHovered;
    public bool selected { get { return mSelected; } set { mSelected = value; } } bool mSelected;
    public bool _altStyle { get { return mAltStyle; } set { mAltStyle = value; } } bool mAltStyle;
    public bool _fTextOverlay { get { return mTextOverlay; } set { mTextOverlay = value; } } bool mTextOverlay;
    public bool _ignoreWrap { get { return mIgnoreWrap; } set { mIgnoreWrap = value; } } bool mIgnoreWrap;
    public double _scrollableViewZIndex { get { return mScrollableViewZIndex; } set { mScrollableViewZIndex = value; } } double mScrollableViewZIndex;
    public int _currentZLevel { get { return mCurrentZLevel; } set { mCurrentZLevel = value; } } int mCurrentZLevel;
    public List<int> _zLevels { get { return mZLevels; } set { mZLevels = value; } } List<int> mZLevels;
    public IStyle2 _interactionStyle { get { return mInteractionStyle; } set { mInteractionStyle = value; } } IStyle2 mInteractionStyle;
    public IMargins _strokeWidth { get { return mStrokeWidth; } set { mStrokeWidth = value; } } IMargins mStrokeWidth;
    public bool _isLowerSame { get { return mIsLowerSame; } set { mIsLowerSame = value; } } bool mIsLowerSame;
    /// <summary>
    /// Each push is paired with a pop; a context stays visible to queryInterface until it is
    /// popped.
    /// </summary>
    public void _pushContext(IInterfaceQuery context) {
      ArrayExtensions.Push(mContexts, new[] { context });
    }
    public IInterfaceQuery _popContext() {
      return ArrayExtensions.Pop(mContexts);
    }
    /// <summary>
    /// Contexts are asked in reverse list order: with A then B pushed, B answers first and A is
    /// asked only if B returns null. An empty stack, or no context answering, gives null.
    /// </summary>
    public IInterfaceQuery queryInterface(String name) {
      foreach(var context in ArrayExtensions.reverse(ArrayExtensions.slice(mContexts))) {
        var result = context.queryInterface(name);
        if(result != null)
          return result;
      }
      return null;
    }
  }
  /// <summary>
  /// Read-only after construction, because all setters are private.
  /// </summary>
  internal class TextLayoutOptions {
    private double mMaxWidth;
    private GrapeCity.DataVisualization.Options.TextOverflow mOverflow;
    private ITextMetricsResult mStyle;

    public TextLayoutOptions(double maxWidth, GrapeCity.DataVisualization.Options.TextOverflow overflow, ITextMetricsResult style) {
      this.MaxWidth = maxWidth;
      this.Overflow = overflow;
      this.Style = style;
    }
    public double MaxWidth {
      get { return mMaxWidth; }
      private set { mMaxWidth = value;}
    } 
    public GrapeCity.DataVisualization.Options.TextOverflow Overflow {
      get { return mOverflow; }
      private set { mOverflow = value;}
    } 
    public ITextMetricsResult Style {
      get { return mStyle; }
      private set { mStyle = value;}
    } 
  }

  /// <summary>
  /// Chart element whose content can be larger than its bounds; the content is shown through a
  /// scrolled, clipped layer.
  /// </summary>
  internal abstract class ScrollableChartElement<T0> : ChartElement4<T0>, IScrollableView, IRectangleView, IView, IInterfaceQuery, ILayoutable where T0 : IView
  {
    public ScrollableChartElement(T0 view) : base(view) {
    }
    /// <summary>
    /// Size of the full scrollable content. RenderGroup passes its width and height to the scroll
    /// layer, while the bounds give the visible window.
    /// </summary>
    public abstract ISize _getLogicSize();
    /// <summary>
    /// Current offsets in content units; they start at zero and are reset on every layout.
    /// </summary>
    private double scrollX = 0, scrollY = 0;
    /// <summary>
    /// Subclasses return false to have content drawn directly, which also makes _scrollTo do
    /// nothing.
    /// </summary>
    public virtual bool _canScroll() {
      return true;
    }
    /// <summary>
    ///     Performs actual scrolling.
    /// </summary>
    protected virtual void ApplyScrollOffset() {
      // Only a layer created by RenderGroup can be moved. Before the first render, or when the
      // surface made no layer, the new offsets are only stored and are used at the next
      // RenderGroup.
      if(scrollLayer != null) {
        scrollLayer.offsetY = scrollY;
        scrollLayer.offsetX = scrollX;
        scrollLayer.flush();
      }
    }
    /// <summary>
    /// Set by RenderGroup; null when the surface did not create a scrollable group.
    /// </summary>
    private IRenderLayer scrollLayer;
    protected IRectangle GetBounds() {
      return _getRectangle();
    }

    protected override void LayoutContent(IRenderSurface surface, IRectangle rect, IRenderState state) {
      base.LayoutContent(surface, rect, state);
      // A new layout starts scrolled to the origin; any existing layer is not updated here.
      scrollY = 0;
      scrollX = 0;
    }
    protected virtual void RenderGroup(IRenderSurface surface, IRenderState state) {
      var bounds = GetBounds();
      var size = _getLogicSize();
      // The layer gets the visible bounds, the logical content size and the current offsets, and
      // it draws content through RenderContent2.
      scrollLayer = surface.createGroup("cc", null, _transform, bounds, size.width, size.height, scrollX, scrollY, s => RenderContent2(s, state));
      // Fallback when the surface offers no scroll layer: content is drawn unscrolled in a plain
      // group with the same transform.
      if(scrollLayer == null) {
        surface.drawGroup("cc", null, _transform, s => RenderContent2(s, state));
      }
    }
    protected virtual void RenderChildren(IRenderSurface surface, IRenderState state) {
      RenderContent2(surface, state);
    }
    /// <summary>
    /// Calls the base RenderAfter directly because this class overrides RenderAfter with an empty
    /// body, so the base content is drawn inside the group and not a second time after it.
    /// </summary>
    protected void RenderContent2(IRenderSurface surface, IRenderState state) {
      base.RenderAfter(surface, state);
    }
    protected override void RenderContent(IRenderSurface surface, IRenderState state) {
      // Non-scrolling elements skip both the clip and the scroll group.
      if(!_canScroll()) {
        RenderChildren(surface, state);
        return;
      }
      var content = _getRectangle();
      // The clip is the element's own rectangle, so scrolled content outside the visible window is
      // not drawn.
      var clip = RegionBuilder.defaultRegionBuilder.buildRectangleRegion(content.Left, content.Top, content.width, content.height);
      surface.drawGroup(TextResources.DecodeText("", 58418), clip, null, s => RenderGroup(s, state));
    }
    /// <summary>
    /// Empty so the base after-render drawing does not run a second time outside the scroll group;
    /// RenderContent2 calls it instead.
    /// </summary>
    protected override void RenderAfter(IRenderSurface surface, IRenderState state)
    {
    }

    public override PlotElementInfo _hitTest(IPoint point, int zLevel, IPredicate<PlotElementInfo> predicate) {
      // Elements on other z-levels never match here, not even through the base test.
      if (_zLevel != zLevel) return null;

      var rect = _getRectangle();
      if (rect != null && rect.contains(point))
      {
          // Converts view coordinates to content coordinates: with scrollX 30 and scrollY 0, a
          // point at (10, 5) is tested at (40, 5).
          return HitTestOffset(new Point2D(scrollX + point.X, scrollY + point.Y), zLevel, predicate);
      }
      // Points outside the visible rectangle, or any point when there is no rectangle, are tested
      // with unshifted coordinates.
      return base._hitTest(point, zLevel, predicate);
    }
    /// <summary>
    /// Hook for subclasses to handle points already shifted into content coordinates.
    /// </summary>
    protected virtual PlotElementInfo HitTestOffset(IPoint point, int zLevel, IPredicate<PlotElementInfo> predicate) {
      return base._hitTest(point, zLevel, predicate);
    }

    public double _getScrollX() {
      return scrollX;
    }

    public double _getScrollY() {
      return scrollY;
    }

    /// <summary>
    /// Does nothing when scrolling is disabled. Otherwise it stores the new offsets and touches the
    /// layer only when at least one offset changed, so repeated calls with the same position cause
    /// no flush.
    /// </summary>
    public void _scrollTo(double x, double y) {
      bool changed = false;
      if(!_canScroll()) return;

      if (scrollX != x) { scrollX = x; changed = true; }
      if (scrollY != y) { scrollY = y; changed = true; }

      if (changed) ApplyScrollOffset();
    }
  }
}
