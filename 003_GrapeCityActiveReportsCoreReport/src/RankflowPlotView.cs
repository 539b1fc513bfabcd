/*
 * Builds, measures and draws a rankflow plot. The constructor looks up text options by scope and
 * creates an optional plot title view and one category title view per category value. Series are
 * wrapped as numbered rank node views, and the rankflow layout policy runs after the base builds
 * the visual views. Measuring gathers the largest size of each kind of label and node across all
 * series into a RankflowLayoutSizes. Drawing renders the series inside a group bounded by the plot
 * rectangle, then draws the rank, flow title, plot title and category labels directly on the
 * surface.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal class RankflowPlotView<T0> : PlotViewContainer<T0, IRankflowSeriesView, IRankflowPlotDataModel, IParallelPlotDataModel>, IRankflowPlotView where T0 : IPlotAreaView
  {
    /// <summary>
    /// One formatter is built in the constructor and shared by every category template evaluation.
    /// </summary>
    readonly IFormatter stringFormatter;
    /// <summary>
    /// Null when no text option has the plot-title scope.
    /// </summary>
    readonly IRankflowTextView rankflowTitleView;
    /// <summary>
    /// Holds one view per category value, in category order.
    /// </summary>
    readonly List<IRankflowTextView> categoryTitleViews;

    public RankflowPlotView(T0 plot, IRankflowPlotDataModel plotOption, IParallelPlotDataModel option) : base(plot, plotOption, option)
    {
      stringFormatter = StringFormatBuilders._defaultBuildInstringFormatBuilders()._stringFormating(null, ChartOptionsProvider._pluginCollection);
      var categoryValues = option._getCategoryValues();
      var titleOption = FindTextOption(TextResources.DecodeText("", 60554));
      rankflowTitleView = titleOption != null ? CreateTitleView(titleOption.template, titleOption) : null;
      categoryTitleViews = new List<IRankflowTextView>();
      var categoryOption = FindTextOption(TextResources.DecodeText("", 57533));
      // Without a category text option the list stays empty, so measuring leaves the category
      // maximum null and drawing renders no category labels.
      if (categoryOption != null)
      {
        foreach (var item in categoryValues)
        {
          string text = GetCategoryText(item, categoryOption);
          ArrayExtensions.Push(categoryTitleViews, CreateCategoryTitleView(text, categoryOption));
        }
      }
    }

    IRankflowTextView CreateTitleView(string text, RankflowPlotConfig option)
    {
      return new RankflowTitleView(this, text, option);
    }

    IRankflowTextView CreateCategoryTitleView(string text, RankflowPlotConfig option)
    {
      return new RankflowCategoryTitleView(this, text, option);
    }

    /// <summary>
    /// Returns the first text option whose scope matches, cast to RankflowPlotConfig, or null when
    /// none matches; a matching item of another type makes the cast throw.
    /// </summary>
    RankflowPlotConfig FindTextOption(string scope)
    {
      foreach (var item in ChartOptionsProvider._plotOption.config.text)
      {
        if (item.scope == scope)
        {
          return (RankflowPlotConfig)item;
        }
      }
      return null;
    }
    
    string GetCategoryText(ICategoryValue item, RankflowPlotConfig option)
    {
      // With no template, the category's own label is used unformatted; otherwise the template is
      // parsed and evaluated against a resolver built for this item, the option's format and the
      // shared formatter.
      string text = option?.template != null ? option.template : null;
      if (text == null)
      {
        return item._getLabel();
      }
      var engine = TemplateParser._defaultSyntaxEngine();
      var bitter = engine.parse(text);
      var format = option != null ? option.format : null;
      var ctx = new RankflowTokenResolver2(this, item, format, stringFormatter);
      return engine.evaluate(bitter, ctx, ChartOptionsProvider._plotConfigOption.plugins, ChartOptionsProvider._pluginCollection);
    }

    protected override IRankflowSeriesView CreateSeriesView(IParallelSeriesDataModel aSeries)
    {
      // Node views are numbered from one by the series' position in its parallel plot's series
      // list, so the first series gets 1.
      var index = ArrayExtensions.indexOf(aSeries._getParallelPlot()._getSeriesList(), aSeries);
      return new RankNodeView(this, aSeries, index + 1);
    }

    protected override void BuildVisualViews(IRenderSurface ctx, IRectangle size, IRenderState param)
    {
      // The base build runs first, then the rankflow layout policy lays out this view within the
      // same rectangle.
      base.BuildVisualViews(ctx, size, param);
      RankflowLayoutPolicy._defaultLayoutPolicy._layoutRankflowPlotView(ctx, size, param, this);
    }

    public override void Draw(IRenderSurface ctx, IRenderState param)
    {
      var rect = _rectangle();
      // Series content is drawn inside a group bounded by the plot rectangle and using this view's
      // transform; the labels below are drawn afterwards on ctx itself, outside that group.
      ctx.drawGroup(null, RegionBuilder.defaultRegionBuilder.buildRectangleRegion(rect.Left, rect.Top, rect.width, rect.height), _transform, surface =>
      {
        base.Draw(surface, param);
      });
      // For each series, the head rank, flow title, left rank and right rank labels are rendered
      // in that order, and any that are absent are skipped.
      foreach (var item in parallelSeriesViews)
      {
        var flowHeadRankView = item._getFlowHeadRankView();
        if (flowHeadRankView != null)
        {
          flowHeadRankView._render(ctx, param);
        }
        var flowTitleView = item._getFlowTitleView();
        if (flowTitleView != null)
        {
          flowTitleView._render(ctx, param);
        }
        var flowLeftRankView = item._getFlowLeftRankView();
        if (flowLeftRankView != null)
        {
          flowLeftRankView._render(ctx, param);
        }
        var flowRightRankview = item._getFlowRightRankView();
        if (flowRightRankview != null)
        {
          flowRightRankview._render(ctx, param);
        }
      }
      var titleView = rankflowTitleView;
      if (titleView != null)
      {
        titleView._render(ctx, param);
      }

      foreach (var item in categoryTitleViews)
      {
        item._render(ctx, param);
      }
    }

    /// <summary>
    /// Measures every label and node against the same size and keeps a separate maximum for each
    /// kind; a kind with no views stays null.
    /// </summary>
    public IRankflowMeasure _measure(IRenderSurface ctx, ISize size)
    {
      // The node maximum starts from a preset seed rather than from null, so nodes can only
      // enlarge it; nodes whose measure yields null are ignored.
      ISize maxNodeSize = new RegionSize(ChartDataLoader.GetDoubleValue(26), ChartDataLoader.GetDoubleValue(26));
      ISize maxHeadRankSize = null;
      ISize maxCategoryTitle = null;
      ISize maxLeftRankSize = null;
      ISize maxRightRankSize = null;
      ISize titleSize = null;
      ISize maxFlowTitleSize = null;
      foreach (var stack in parallelSeriesViews)
      {
        var flowHeadRankView = stack._getFlowHeadRankView();
        if (flowHeadRankView != null)
        {
          var currentSize = flowHeadRankView._measure(ctx, size).Size;
          // Each maximum is created on the first view of its kind, so it is null exactly when no
          // series has that label.
          if (maxHeadRankSize == null)
          {
            maxHeadRankSize = new RegionSize(ChartDataLoader.GetDoubleValue(0), ChartDataLoader.GetDoubleValue(0));
          }
          // Width and height are maximised separately, so the result can combine the width of one
          // label with the height of another: 80×10 and 40×25 give 80×25.
          maxHeadRankSize.width = MathHelper.larger(maxHeadRankSize.width, currentSize.width);
          maxHeadRankSize.height = MathHelper.larger(maxHeadRankSize.height, currentSize.height);
        }
        var flowTitleView = stack._getFlowTitleView();
        if (flowTitleView != null)
        {
          var currentSize = flowTitleView._measure(ctx, size).Size;
          if (maxFlowTitleSize == null)
          {
            maxFlowTitleSize = new RegionSize(ChartDataLoader.GetDoubleValue(0), ChartDataLoader.GetDoubleValue(0));
          }
          maxFlowTitleSize.width = MathHelper.larger(maxFlowTitleSize.width, currentSize.width);
          maxFlowTitleSize.height = MathHelper.larger(maxFlowTitleSize.height, currentSize.height);
        }
        var flowLeftRankView = stack._getFlowLeftRankView();
        if (flowLeftRankView != null)
        {
          var currentSize = flowLeftRankView._measure(ctx, size).Size;
          if (maxLeftRankSize == null)
          {
            maxLeftRankSize = new RegionSize(ChartDataLoader.GetDoubleValue(0), ChartDataLoader.GetDoubleValue(0));
          }
          maxLeftRankSize.width = MathHelper.larger(maxLeftRankSize.width, currentSize.width);
          maxLeftRankSize.height = MathHelper.larger(maxLeftRankSize.height, currentSize.height);
        }
        var flowRightRankview = stack._getFlowRightRankView();
        if (flowRightRankview != null)
        {
          var currentSize = flowRightRankview._measure(ctx, size).Size;
          if (maxRightRankSize == null)
          {
            maxRightRankSize = new RegionSize(ChartDataLoader.GetDoubleValue(0), ChartDataLoader.GetDoubleValue(0));
          }
          maxRightRankSize.width = MathHelper.larger(maxRightRankSize.width, currentSize.width);
          maxRightRankSize.height = MathHelper.larger(maxRightRankSize.height, currentSize.height);
        }
        stack._traverseNodeView<IEventState>(new IViewVisitor<IRankflowNode, IEventState>((node, _) =>
        {
          ISize currentSize = node._measure(ctx, size)?.Size;
          if (currentSize != null)
          {
            maxNodeSize.width = MathHelper.larger(maxNodeSize.width, currentSize.width);
            maxNodeSize.height = MathHelper.larger(maxNodeSize.height, currentSize.height);
          }
        }), null);
      }
      var titleView = rankflowTitleView;
      if (titleView != null)
      {
        // There is at most one plot title, so its size is taken as measured.
        titleSize = titleView._measure(ctx, size).Size;
      }

      foreach (var categoryTitleView in categoryTitleViews)
      {
        var currentSize = categoryTitleView._measure(ctx, size).Size;
        if (maxCategoryTitle == null)
        {
          maxCategoryTitle = new RegionSize(ChartDataLoader.GetDoubleValue(0), ChartDataLoader.GetDoubleValue(0));
        }
        maxCategoryTitle.height = MathHelper.larger(maxCategoryTitle.height, currentSize.height);
        maxCategoryTitle.width = MathHelper.larger(maxCategoryTitle.width, currentSize.width);
      }
      // The node maximum is passed only if both of its dimensions are at least the seed value used
      // for the other maxima; otherwise null is passed.
      return new RankflowLayoutSizes(size, maxNodeSize.width >= ChartDataLoader.GetDoubleValue(0) && maxNodeSize.height >= ChartDataLoader.GetDoubleValue(0) ? maxNodeSize : null, maxHeadRankSize, maxLeftRankSize, maxRightRankSize, titleSize, maxCategoryTitle, maxFlowTitleSize);
    }

    public void _traverseRankflowFlowView<TContext>(IViewVisitor<IRankflowSeriesView, TContext> iter, TContext context) where TContext : IEventState
    {
      // Visits the series views through the shared array traverser, passing the context along.
      ViewArrayTraverser._traverseViewArray(iter, parallelSeriesViews, context);
    }

    public void _traverseRankflowCategoryTitleView<TContext>(IViewVisitor<IRankflowTextView, TContext> iter, TContext context) where TContext : IEventState
    {
      // Visits the category title views in category order through the same traverser.
      ViewArrayTraverser._traverseViewArray(iter, categoryTitleViews, context);
    }

    public IRankflowTextView _getRankflowTitleView()
    {
      return rankflowTitleView;
    }
  }
}
