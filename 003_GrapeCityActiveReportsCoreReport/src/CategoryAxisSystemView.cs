/*
 * Lays out and draws a coordinate system that keeps only horizontal axes, held in a list of
 * horizontal axis views. The plot list draws the series, and one lazily made coordinate axis view
 * gathers the positioned axes for layout, drawing, hit testing and scrolling. _resetData runs
 * first, then _layoutData resets and builds each axis scale. LayoutCore then gives the axes their
 * pixel ranges and places them above or below the plots. When drawing, the union of points,
 * overlays and visible axis labels is shifted by an alignment transform to match the definition's
 * horizontal and vertical alignment.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{

  internal class CategoryAxisSystemView :
    CoordinateSystemView2<IPlotView, ICoordinateSystemDefinition, ICartesianRenderable>,
    IAxisViewHost
  {
    #region Private Fields

    /// <summary>
    /// Only horizontal axes are stored here; _attachAxisView builds views for other orientations
    /// without keeping them.
    /// </summary>
    private readonly List<IAxisView> horizontalAxisViews;
    /// <summary>
    /// Made on first use by GetCoordinateAxisView; LayoutCore clears and refills it with the
    /// positioned axes on every layout.
    /// </summary>
    private CoordinateAxisView coordinateAxisView;

    #endregion

    #region Public Constructors

    public CategoryAxisSystemView(IPlotView a, ICoordinateSystemDefinition b) : base(a, b) {
      this.horizontalAxisViews = new List<IAxisView>();
    }

    #endregion

    #region Public Methods

    public List<IAxisView> _horizontalAxisViews() {
      return this.horizontalAxisViews;
    }

    /// <summary>
    /// The first stored horizontal axis; _attachAxisView falls back to it for a horizontal
    /// definition that has no option.
    /// </summary>
    public IAxisView _horizontalAxisView() {
      return ArrayExtensions.Get<IAxisView>(this._horizontalAxisViews(), 0);
    }

    #endregion

    #region Protected Methods

    protected CoordinateAxisView
      GetCoordinateAxisView() {
      // Made once, horizontally oriented, then reused by layout, hit testing, drawing and
      // scrolling.
      if (this.coordinateAxisView == null) {
        this.coordinateAxisView = this.CreateCoordinateAxisView(
          GrapeCity.DataVisualization.Chart.Orientation.Horizontal);
      }

      return this.coordinateAxisView;
    }

    #endregion

    #region Public Methods

    public void _renderCartesianSystem(
      IRenderSurface a,
      IRenderState b
    ) {
    }

    public override void _resetData() {
      // The base data is reset before each horizontal axis's data model.
      base._resetData();
      List<IAxisView> a = this._horizontalAxisViews();
      System.Action<IAxisView> c = axisView => axisView._resetAxisDataModel();

      ArrayExtensions.forEach<IAxisView>(a, c);
    }

    public override void _layoutData() {
      base._layoutData();
      // Scales are created after the base lays out data, so every scale exists by the time the
      // plot views' _initAxis runs below.
      ArrayExtensions.forEach<IAxisView>(
        this._horizontalAxisViews(),
        axisView => axisView._createAxisScale()
      );

      var plotViews = this._getPlotViews();

      // Each plot view must implement ITextGroupView for this call.
      for (int i = 0; i < plotViews.Length; i++) {
        ( plotViews[i] as ITextGroupView )._initAxis();
      }
    }

    public IAxisView _attachAxisView(
      IAxis2 a,
      IPlotDefinition2 b
    ) {
      // The plot definition takes no part in the search; the axis definition is matched by its
      // option alone.
      var e = this.FindAxisDefinition(this._getDefinition()._axisDefinitions, b, a);
      if (e == null) {
        throw new ChartTypeException(GrapeCity.DataVisualization.Chart.ErrorCode.ValueNotSupported);
      }
      List<IAxisView> a2 = new List<IAxisView>();
      // Only a horizontal definition can reuse a stored view, found by the same option reference;
      // for any other orientation the list stays empty, so a new view is built on every call.
      if (e._orientation == GrapeCity.DataVisualization.Chart.Orientation.Horizontal) {
        var option = e._option;
        a2 = ArrayExtensions.filter<IAxisView>(this._horizontalAxisViews(),
          axisView => axisView._getDefinition()._option == option
        );
      }

      if (a2.Count > 0)
        return ArrayExtensions.Get<IAxisView>(a2, 0);

      // A definition with an option gets a newly built view, stored only when horizontal. A
      // horizontal one without an option gets the first stored horizontal view; a vertical one
      // without an option gets null.
      IAxisView d = null;
      if (e._option != null) {
        d = this.BuildAxisView(this, e);
        if (d != null) {
          if (e._orientation == GrapeCity.DataVisualization.Chart.Orientation.Horizontal)
            ArrayExtensions.Push<IAxisView>(this.horizontalAxisViews, new IAxisView[] { d });
        }
      } else if (e._orientation == GrapeCity.DataVisualization.Chart.Orientation.Horizontal)
        d = this._horizontalAxisView();

      return d;
    }

    #endregion

    #region Protected Methods

    protected IAxisDefinition
      FindAxisDefinition(
        List<IAxisDefinition> a,
        IPlotDefinition2 b, IAxis2 c
    ) {
      // Interfaces compare by reference here, so a definition matches only when it holds the very
      // option object given; the first match wins.
      return PolygonHelper.FindFirst<IAxisDefinition>(a,
        axisDefinition => axisDefinition._option == c
      );
    }

    protected IAxisView
      BuildAxisView(ICoordinateSystemView a, IAxisDefinition b) {
      // Null when the definition offers no axis view builder.
      var c = b.queryInterface(TextResources.DecodeText("", 60041)) as IAxisViewBuilder;
      if (c != null) return c.buildAxisView(a, b);
      return null;
    }

    protected override ICartesianRenderable CreatePlotListView() {
      return new CartesianPlotListView(this);
    }

    #endregion

    #region Public Methods

    public IRectangle
      _getBox() {
      // Starts as null, so the result stays null when there are no cartesian points, no overlay
      // bounds and no visible labels.
      IRectangle a = null;

      var plotViews = _getPlotViews();
      for (int i = 0; i < plotViews.Length; i++) {
        foreach (var point in plotViews[i]._getPointViews()) {
          if (!(point is CartesianPointView)) continue;

          IRectangle z = (point as CartesianPointView)._getRectangle();
          if (z != null)
            a = a == null ? z : RectangleUtil._unionOfRectangles(new IRectangle[]{a, z});
          // An overlay view counts only when it provides a bounding rectangle.
          foreach (var b in (point as CartesianPointView)._overlayItemViews()) {
            var ds = b.queryInterface(TextResources.DecodeText("", 63661)) as IBoundingRectProvider;
            if (ds == null) continue;

            z = ds._getBoundingRectangle();
            if (z != null)
              a = a == null ? z : RectangleUtil._unionOfRectangles(new IRectangle[]{a, z});
          }
        }
      }
      foreach (var x in this._horizontalAxisViews()) {
        foreach (var l in x._labelViews()) {
          if (!(l._isVisible())) continue;

          // A rotated label counts by the axis-aligned bound of its four corners. Corners (0,0),
          // (10,5), (8,9) and (-2,4) give left -2, right 10, top 0 and bottom 9, so a 12 by 9
          // rectangle at (-2,0).
          var abc = l._getRotatedRectangle();
          var left = MathHelper.min(abc.leftTop.X, abc.rightTop.X, abc.rightBottom.X, abc.leftBottom.X);
          var right = MathHelper.max(abc.leftTop.X, abc.rightTop.X, abc.rightBottom.X, abc.leftBottom.X);
          var top = MathHelper.min(abc.leftTop.Y, abc.rightTop.Y, abc.rightBottom.Y, abc.leftBottom.Y);
          var bottom = MathHelper.max(abc.leftTop.Y, abc.rightTop.Y, abc.rightBottom.Y, abc.leftBottom.Y);
          IRectangle rectangle = new Rectangle(left, top, right - left, bottom - top);
          a = a == null ? rectangle : RectangleUtil._unionOfRectangles(new IRectangle[]{a, rectangle});
        }
      }
      return a;
    }

    private IMatrix GetAlignmentTransform() {
      var abc = this._getBox();
      // Offsets move the content box to line up with this view's rectangle. For a view spanning x
      // 0 to 200 and a box spanning 20 to 120, Center gives 100 - 70 = 30.
      if (abc != null) {
        var dataOffsetX = 0.0;
        var dataOffsetY = 0.0;
        System.Nullable<GrapeCity.DataVisualization.Options.HAlign> hAlign = this.definition._hAlign;
        if (hAlign.HasValue) {
          switch (hAlign.GetValueOrDefault()) {
            case GrapeCity.DataVisualization.Options.HAlign.Left:
              dataOffsetX = this._rectangle().Left - abc.Left;
              break;
            case GrapeCity.DataVisualization.Options.HAlign.Right:
              dataOffsetX = this._rectangle().right - abc.right;
              break;
            case GrapeCity.DataVisualization.Options.HAlign.Center:
              dataOffsetX = this._rectangle().center.X - abc.center.X;
              break;
          }
        }
        System.Nullable<GrapeCity.DataVisualization.Options.VAlign> vAlign = this.definition._vAlign;
        if (vAlign.HasValue) {
          switch (vAlign.GetValueOrDefault()) {
            case GrapeCity.DataVisualization.Options.VAlign.Top:
              dataOffsetY = this._rectangle().Top - abc.Top;
              break;
            case GrapeCity.DataVisualization.Options.VAlign.Bottom:
              dataOffsetY = this._rectangle().bottom - abc.bottom;
              break;
            case GrapeCity.DataVisualization.Options.VAlign.Middle:
              dataOffsetY = this._rectangle().center.Y - abc.center.Y;
              break;
          }
        }
        // No matrix is made when there is no box or both offsets are zero, so drawGroup then gets
        // null.
        if (dataOffsetX != 0.0 || dataOffsetY != 0.0) {
          IMatrix matrix = new Matrix(null);
          matrix.translate(dataOffsetX, dataOffsetY);
          return matrix;
        }
      }
      return null;
    }

    protected override void LayoutCore(
      IRenderSurface a, IRectangle b, IRenderState c) {
      this.SetBounds(b);
      var axisView = this.GetCoordinateAxisView();
      {
        { double e = axisView._canScroll() ? this._horizontalViewSize : 1;
          foreach (var g in this._horizontalAxisViews())
            g._scaleModel._setRange(new List<double>(){b.Left, b.Left + b.width / e});
        }
        { base.LayoutCore(a, b, c); }

        IRectangle f = null;

        var plotViews = this._getPlotViews();

        // f grows into the union of the plot rectangles seen so far. Every horizontal axis is
        // measured and laid out again for each plot view, so the last pass decides where it ends
        // up.
        for (int i = 0; i < plotViews.Length; i++) {
          IRectangle j = plotViews[i]._rectangle().clone();
          f = f == null ? j : RectangleUtil._unionOfRectangles(new IRectangle[]{f, j});
          foreach (var k in this._horizontalAxisViews()) {
            var l = k._measure(a,
              new RegionSize(j.width, b.height))._size;
            var m = f.clone();
            m.height = l.height;
            // Top axes sit just above the union and bottom axes just below it; axes at other
            // positions are not laid out here. The union stays on the render state only while the
            // axis lays out.
            if (k.position == GrapeCity.DataVisualization.Options.AxisPosition.Top) {
              m.Top = f.Top - m.height;
              c._lineCartesianCoordinateSystemContent = f.clone();
              k._layout(a, m, c);
              c._lineCartesianCoordinateSystemContent = null;
              continue;
            }
            if (k.position == GrapeCity.DataVisualization.Options.AxisPosition.Bottom) {
              m.Top = f.bottom;
              c._lineCartesianCoordinateSystemContent = f.clone();
              k._layout(a, m, c);
              c._lineCartesianCoordinateSystemContent = null;
            }
          }
        }
      }
      // Refilled on each layout, leaving out axes whose position is None.
      axisView._clear();
      {
        var positionedViews = ArrayExtensions.filter<IAxisView>(this._horizontalAxisViews(),
          view => view.position != GrapeCity.DataVisualization.Options.AxisPosition.None
        );
        ArrayExtensions.forEach<IAxisView>(positionedViews, view => axisView.AddAxisView(view));
      }
      axisView._layout(a, b, c);
    }

    #endregion
    public override PlotElementInfo
      _hitTest(IPoint a, int b, IPredicate<PlotElementInfo> c) {
      // Hit tests only at this view's own z level, trying plot elements before the axes.
      if (this._zLevel != b)
        return null;
      var d = base._hitTest(a, b, c);
      if (d != null) return d;
      d = this.GetCoordinateAxisView()._hitTest(a, b, c);
      if (d != null) return d;
      return null;
    }
    #region Protected Methods

    protected override void RenderAfter(IRenderSurface a, IRenderState b) {
      // Point backgrounds are drawn only when labels are not being rendered, within their own
      // transform scope.
      if (!b._renderLabel) {
        a.beginTransform();

        var plotViews = this._getPlotViews();

        for (int i = 0; i < plotViews.Length; i++) {
          plotViews[i]._traversePointView<IEventState>(
            new IViewVisitor<IChartPointView, IEventState>((e, f) => {
              if (e is CartesianPointView) {
                (e as CartesianPointView)._renderBackground(a, b);
              }
            }), null);
        }

        a.restoreTransform();
      }

      // Axes and plots are drawn in one group under the alignment transform, plots after axes, so
      // the plots paint over the axes.
      a.drawGroup(null, null, this.GetAlignmentTransform(),
        new RenderCallback(e => {
          this.GetCoordinateAxisView()._render(e, b);
          this.plotListView._render(e, b);
        })
      );
    }

    protected CoordinateAxisView CreateCoordinateAxisView(GrapeCity.DataVisualization.Chart.Orientation a)
    {
      return new CoordinateAxisView(this, a);
    }

    #endregion
    #region Public Methods

    public bool _canScroll() {
      // Scrolling needs both the plot list and the coordinate axis view to allow it.
      if (!this.plotListView._canScroll()) {
        return false;
      }
      if (!this.GetCoordinateAxisView()._canScroll()) {
        return false;
      }
      return true;
    }

    public void _scrollTo(double a, double b) {
      // Both scroll by the same amounts, so the axes stay in step with the plots.
      this.plotListView._scrollTo(a, b);
      this.GetCoordinateAxisView()._scrollTo(a, b);
    }

    #endregion
  }
}
