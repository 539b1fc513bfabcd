/*
 * Base for hierarchical chart plots. The constructor asks the data model for its root node, has
 * the subclass turn it into a root point view, then walks that tree once to cache every point view
 * except the root. Traversal, selection checks and the cached list all run through the root view,
 * and all come out empty or false when the model has no root. The layout policy and the string
 * formatter are built on first request and reused afterwards.
 */
#nullable enable

using System;
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  /// <summary>
  /// 对层级样式的通用实现
  /// </summary>
  /// <typeparam name="TPlotConfigOption">层级配置</typeparam>
  /// <typeparam name="TRootPointView">根结点</typeparam>
  internal abstract class HierarchicalPlot<TPlotConfigOption, TRootPointView> :
    PlotBase2<TPlotConfigOption, IHierarchicalPlotDefinition, IHierarchicalPlot,
      TRootPointView>, IHierarchicalPlotView, ISunburstRootSource
    where TPlotConfigOption : IPlotAreaView where TRootPointView : IHierarchyPointView
  {
    /// <summary>
    /// 维度字符串格式化
    /// </summary>
    private IFormatter back_string_formatting_88ee;
    /// <summary>
    /// 层级布局
    /// </summary>
    private IHierarchyPointLayoutPolicy back_point_view_layout_policy_cd42;
    /// <summary>
    /// 根结点。
    /// </summary>
    protected TRootPointView rootPointView;
    /// <summary>
    /// 所有节点视图
    /// </summary>
    protected readonly List<IChartPointView> pointViews;

    /// <summary>
    /// 构造函数
    /// </summary>
    public HierarchicalPlot(TPlotConfigOption a, IHierarchicalPlotDefinition b, IHierarchicalPlot c) : base(a, b, c)
    {
      // A null root is allowed and leaves rootPointView at its default, so the plot has no points.
      IHierarchyRootNode d = c.GetRoot();
      back_string_formatting_88ee = null;
      // BuildRootPointView is abstract and runs inside the base constructor, so an override cannot
      // rely on fields that the subclass constructor sets.
      rootPointView = d != null ? 
        BuildRootPointView(d) : default;
      // Must come after rootPointView is set, because collection walks the tree from the root;
      // swapping the two lines would always give an empty list.
      pointViews = CollectPointViews();
    }

    private List<IChartPointView> CollectPointViews()
    {
      var list = new List<IChartPointView>();
      // Each visited view is appended in traversal order; the root is never included because
      // _traversePointView filters it out.
      _traversePointView<IEventState?>((a, b) => list.Push(new[] { a }), null);
      return list;
    }

    /// <summary>
    /// 创建新的节点
    /// </summary>
    protected abstract TRootPointView BuildRootPointView(IHierarchyValueNode node);

    /// <summary>
    /// Definitions
    /// </summary>
    public IHierarchicalPlotDefinition _getHierarchicalPlotDefinition()
    {
      return _plotDefinition_;
    }

    /// <summary>
    /// Dataset
    /// </summary>
    public IHierarchicalPlot _getHierarchicalPlotDataModel()
    {
      return _plotDataModel_;
    }

    /// <summary>
    /// GetRootPointView
    /// </summary>
    public IHierarchyPointView _getRootPointView()
    {
      return rootPointView;
    }

    /// <summary>
    /// Layout
    /// </summary>
    public IHierarchyPointLayoutPolicy _getPointViewLayoutPolicy()
    {
      // Built once from the configured plugins and the plugin collection, then cached, so later
      // plugin changes do not reach an existing plot.
      if (back_point_view_layout_policy_cd42 == null)
        back_point_view_layout_policy_cd42 =
          HierarchicalPointViewLayoutPolicyList._buildInHierarchicalPointViewLayoutPolicyBuilders()
            .hierarchicalPointViewLayoutPolicy(this,
              _plotDefinition_._plotConfigOption.plugins,
              _plotDefinition_._pluginCollection);
      return back_point_view_layout_policy_cd42;
    }

    /// <summary>
    /// String
    /// </summary>
    public IFormatter _stringFormatting()
    {
      // Created lazily and cached like the layout policy; the constructor's null assignment makes
      // the first call build it.
      if (back_string_formatting_88ee == null)
        back_string_formatting_88ee = StringFormatBuilders._defaultBuildInstringFormatBuilders()
          ._stringFormating(null, _plotDefinition_._pluginCollection);
      return back_string_formatting_88ee;
    }

    /// <inheritdoc />
    public override List<IChartPointView> _getPointViews()
      => pointViews; //返回全部的记录

    /// <inheritdoc />
    public override void _traversePointView<TContext>(IViewVisitor<IChartPointView, TContext> a, TContext b)
    {
      if (rootPointView != null)
      {
        // The root is filtered by reference identity, so callers see only descendant nodes while
        // the root still drives the walk.
        rootPointView._traverseHierarchicalPointView<TContext>(
          (c, d) =>
          {
            /*根节点不回调出去*/
            if ((object)c != (object)rootPointView)
              a.Invoke(c, d);
          }, b);
      }
    }

    /// <inheritdoc />
    public override bool _hasSelectedPointView()
    {
      // Selection is answered by the root view over its tree; with no root the plot reports
      // nothing selected.
      if (rootPointView != null)
        return rootPointView._hasSelectedPointView();
      return false;
    }

    /// <summary>
    /// Root PointView
    /// </summary>
    public ISunburstNode? Root 
      => rootPointView == null
        ? null
        : HierarchicalPointModelConverter._toHierarchicalPointModel(rootPointView);

    /// <inheritdoc />
    public override IInterfaceQuery? queryInterface(string a)
      => a == TextResources.DecodeText("", 58012) ? this : base.queryInterface(a);
  }
}
