/*
 * Draws a tree map from a hierarchy of point views that hang from one root node. The constructor
 * gets a point-space builder and a point-visibility policy from registries, and uses a
 * PointVisibilityFilter when the visibility registry returns none. BuildVisualViews lays the root
 * out inside the given rectangle. Draw renders the whole tree, then draws floated, selected and
 * hovered nodes again on top. _hitTest asks the root tree before the base class, and
 * BuildVisualViews and Draw do nothing while the root point view is null.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal class TreeMapView<T> : HierarchicalPlot<T, ITreeMapPointView>, ITreeMapPlotView, IHierarchicalPlotView, IPlotViewBase, IView, IInterfaceQuery, IIdentifiable, IElementView, IChartBinding
    where T : IPlotAreaView
  {
    private readonly IDonutShapeBuilder pointSpacePolicy;
    private readonly IPointVisibilityPolicy pointVisibilityPolicy;
    /// <summary>
    /// Filled in on first use by createHoverStyle and then reused by every later Draw call.
    /// </summary>
    private IStyle2 hoverStyle;

    public TreeMapView(T plotConfigOption, IHierarchicalPlotDefinition dvConfigOption, IHierarchicalPlot parent)
      : base(plotConfigOption, dvConfigOption, parent)
    {
      pointSpacePolicy = PointSpacePolicyRegistry._buildInPointSpacePolicyBuilders()._pointSpacePolicy(
        this, dvConfigOption._plotConfigOption.plugins,
        dvConfigOption._pluginCollection);
      // The space policy is built first, in the field initialiser of the constructor body; both
      // registries receive this view and the same plugin settings.
      pointVisibilityPolicy = createPointVisibilityPolicy(dvConfigOption);
    }

    protected override string DecorateName()
    {
      var parentKey = base.DecorateName();
      return PolygonHelper.SerializeValue(".TreeMapView" + parentKey);
    }

    protected override ITreeMapPointView BuildRootPointView(IHierarchyValueNode data)
    {
      return new TreeMapPointView(this, null, data, null);
    }

    /// <summary>
    /// Builds the style only once, so any change made to the returned instance carries over to
    /// later draws.
    /// </summary>
    protected IStyle2 createHoverStyle()
    {
      if (hoverStyle == null)
      {
        hoverStyle = StyleBuilder._buildStyle(null, null, null, null, null, null, null);
        hoverStyle.fontSize = "10px";
        hoverStyle.textFill = "000000";
      }
      return hoverStyle;
    }

    private IPointVisibilityPolicy createPointVisibilityPolicy(IPlotDefinition2 dvConfigOption)
    {
      var policy = PointVisibilityPolicyRegistry._buildInPointVisibilityPolicyBuilders().pointVisibilityPolicy(this,
        dvConfigOption._plotConfigOption.plugins,
        dvConfigOption._pluginCollection);
      // Without this fallback, _getPointVisibilityPolicy could hand callers a null policy.
      return policy ?? new PointVisibilityFilter();
    }

    public override PlotElementInfo _hitTest(IPoint point, int zLevel, IPredicate<PlotElementInfo> preference)
    {
      // A mismatched layer returns null at once, without consulting the base class.
      if (_zLevel != zLevel)
      {
        return null;
      }
      var rect = _rectangle();
      // The root tree is only searched when the point lies inside this plot's rectangle, and a hit
      // there wins over whatever the base class would return.
      if (rect != null && rect.contains(point))
      {
        var root = rootPointView;
        if (root != null)
        {
          var result = root._hitTest(point, zLevel, preference);
          if (result != null)
          {
            return result;
          }
        }
      }
      return base._hitTest(point, zLevel, preference);
    }

    protected override void BuildVisualViews(IRenderSurface contextImpl, IRectangle rectangle, IRenderState rendererBase)
    {
      var root = rootPointView;
      if (root != null)
      {
        // Style options are applied between beginTransform and restoreTransform, and the root gets
        // its rectangle before _layout runs. The base call is skipped entirely when there is no
        // root.
        contextImpl.beginTransform();
        ChartOptionConverter._applyDataPointStyleOption(contextImpl, ChartOptionsProvider._plotConfigOption.style);
        ChartOptionConverter._applyTextStyleOption(contextImpl, ChartOptionsProvider._plotConfigOption.textStyle);
        root._setLayoutRectangle(rectangle);
        root._layout(contextImpl, rendererBase);
        contextImpl.restoreTransform();
        base.BuildVisualViews(contextImpl, rectangle, rendererBase);
      }
    }

    public ITreeMapPointView _getRootTreeMapPointView()
    {
      return rootPointView;
    }

    public IDonutShapeBuilder _getPointSpacePolicy()
    {
      return pointSpacePolicy;
    }

    public IPointVisibilityPolicy _getPointVisibilityPolicy()
    {
      return pointVisibilityPolicy;
    }

    public override void Draw(IRenderSurface graphicsContext, IRenderState draw)
    {
      var root = rootPointView;
      if (root != null)
      {
        graphicsContext.beginTransform();
        // Styles stack in order: cleared, hover defaults, definition style, then plot style, so
        // later settings override earlier ones.
        StyleBuilder._clearStyle(graphicsContext);
        StyleBuilder._applyAllStyle(graphicsContext, createHoverStyle());
        ChartOptionConverter._applyStyleOption(graphicsContext, ChartOptionsProvider._getDvConfigOption().style);
        ChartOptionConverter._applyTextStyleOption(graphicsContext, ChartOptionsProvider._getDvConfigOption().textStyle);
        ChartOptionConverter._applyDataPointStyleOption(graphicsContext, ChartOptionsProvider._plotConfigOption.style);
        ChartOptionConverter._applyTextStyleOption(graphicsContext, ChartOptionsProvider._plotConfigOption.textStyle);

        var hoverNodes = new List<IHierarchyPointView>();
        var selectedNodes = new List<IHierarchyPointView>();
        var floatNodes = new List<IHierarchyPointView>();
        // Each node lands in at most one list, checked as selected, then hover, then floated; a
        // node that is both selected and hovered goes only into selectedNodes.
        root._traverseHierarchicalPointView<IEventState>((node, _) =>
        {
          if (node._isSelected())
          {
            ArrayExtensions.Push(selectedNodes, node);
          }
          else if (node._isHover())
          {
            ArrayExtensions.Push(hoverNodes, node);
          }
          else if (node._floated)
          {
            ArrayExtensions.Push(floatNodes, node);
          }
        }, null);

        // The full tree is rendered with _ignored set, and the flag is cleared before the
        // highlighted nodes are drawn again.
        draw._ignored = true;
        root._render(graphicsContext, draw);
        draw._ignored = false;

        // Later passes paint over earlier ones, so hovered nodes end up above selected ones, which
        // sit above floated ones.
        foreach (var node in floatNodes)
        {
          node._render(graphicsContext, draw);
        }
        foreach (var node in selectedNodes)
        {
          node._render(graphicsContext, draw);
        }
        foreach (var node in hoverNodes)
        {
          node._render(graphicsContext, draw);
        }
        graphicsContext.restoreTransform();
      }
    }
  }
}
