/*
 * Provides the shared base for one chart plot's view. It holds the plot's definition and data
 * model, builds conditional formatting rules when constructed, and creates overlay, data-label
 * container and combined addition views from the definition the first time they are asked for.
 * Subclasses supply the point views and the drawing, and the base walks them with cancellable
 * visitors to apply formatting, lay out per-point data, answer selector queries and collect
 * selected points. The layout pass (_layoutData) lays out point data, runs the output-data hook,
 * attaches the coordinate system, then applies formatting before addition views consume data.
 * _layout later records the plot rectangle, and rendering flushes the adorner collection after the
 * base content.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends;

/// <summary>
/// <see cref="PlotBase2{T0, T1, T2, T3}"/>计算输出类。
/// </summary>
/// <typeparam name="T0">对应的layout model type.</typeparam>
/// <typeparam name="T1">PlotListView中通过index获取的单个plot的definition类型.</typeparam>
/// <typeparam name="T2">PlotDataModel中通过index获取的单个plot的Model的类型.</typeparam>
/// <typeparam name="T3">单个数据点视图的类型.</typeparam>
internal abstract partial class PlotBase2<T0, T1, T2, T3> : ChartElement3<T0>, IPlotViewBase, IView, IInterfaceQuery,
    IIdentifiable, IElementView, IChartBinding, IPlotModel, IDrawable
    where T0 : IPlotAreaView
    where T1 : IPlotDefinition2
    where T2 : IPlotData
    where T3 : IChartPointView
{
    /// <summary>
    /// Plot bounds; starts as the shared read-only rectangle and is replaced only through __rect_,
    /// which the base BuildVisualViews calls during _layout.
    /// </summary>
    private IRectangle _rect_;
    /// <summary>
    /// Null until _getOverlayViews first runs; after that the same list is returned, so overlay
    /// definitions are read only once per view.
    /// </summary>
    private List<IOverlayViewBase> _overlayViews_;
    /// <summary>
    /// Same build-once scheme as the overlay list, filled by _getDataLabelContainerViews.
    /// </summary>
    private List<IDataLabelView> _dataLabelContainerViews_;
    /// <summary>
    /// Overlay views followed by label container views, assembled once by _getAdditionViews; the
    /// order decides the order in which addition views receive useData.
    /// </summary>
    private List<IPlotAdditionView> _additionViews_;
    /// <summary>
    /// Identifier cached by GetId on first call and never recomputed.
    /// </summary>
    private string _id_;
    /// <summary>
    /// Built once in the constructor and applied in list order by _applyConditionFormattingRules.
    /// </summary>
    private readonly List<IConditionalFormattingRule> _plotConditionFormattingRules_;
    /// <summary>
    /// Drawable collection seeded with this view itself; RenderContent flushes it after the base
    /// content.
    /// </summary>
    protected ElementCollection _adornerRenderer_;

    protected readonly T1 _plotDefinition_;
    protected readonly T2 _plotDataModel_;

    /// <summary>
    /// Backing value for _colorIterator, set once from the definition in the constructor.
    /// </summary>
    private IColorIterator _colorIteratorValue_;

    public PlotBase2(T0 layoutView, T1 plotDefinition, T2 plotDataModel) : base(layoutView)
    {
        // The definition and data model are stored before CreateFormattingRules runs, because that
        // method reads _plotDefinition_ for plugin options.
        this._plotDefinition_ = plotDefinition;
        this._plotDataModel_ = plotDataModel;
        // CreateFormattingRules is virtual, so a subclass override executes here, before the
        // subclass constructor body has run.
        this._plotConditionFormattingRules_ = this.CreateFormattingRules(plotDefinition._plotConfigOption.rules);
        this._colorIterator = plotDefinition._getColorIterator();
        this._rect_ = Rectangle.ReadOnlyRect;
        this._adornerRenderer_ = new ElementCollection(new IDrawable[] { this });
    }

    public IPlotDefinition2 _getDefinition() => this._plotDefinition_;

    public IPlotAreaView _getLayoutView() => (IPlotAreaView)this.Owner;

    public abstract List<IChartPointView> _getPointViews();

    public abstract bool _hasSelectedPointView();

    public abstract void Draw(IRenderSurface renderer, IRenderState state);

    /// <summary>
    /// Checks the cancel flag before each visit, so a visitor that sets _cancel stops the remaining
    /// points; a null context never cancels and visits every point view.
    /// </summary>
    public virtual void _traversePointView<TContext>(IViewVisitor<IChartPointView, TContext> traverse, TContext context)
        where TContext : IEventState
    {
        foreach (var pointView in this._getPointViews())
        {
            // Internal callers pass null, which skips the cancel check entirely.
            if (context != null && context._cancel)
                break;
            traverse(pointView, context);
        }
    }

    /// <summary>
    /// 遍历附加项.
    /// </summary>
    public void _traverseAdditionView<TContext>(IViewVisitor<IPlotAdditionView, TContext> traverse, TContext context)
        where TContext : IEventState
    {
        foreach (var additionView in this._getAdditionViews())
        {
            if (context != null && context._cancel)
                break;
            traverse(additionView, context);
        }
    }

    /// <summary>
    /// 遍历覆盖层.
    /// </summary>
    public void _traverseOverlayView<TContext>(IViewVisitor<IOverlayViewBase, TContext> traverse, TContext context)
        where TContext : IEventState
    {
        foreach (var ov in this._getOverlayViews())
        {
            if (context != null && context._cancel)
                break;
            traverse(ov, context);
        }
    }

    /// <summary>
    /// 遍历标签容器.
    /// </summary>
    public void _traverseDataLabelContainerView<TContext>(IViewVisitor<IDataLabelView, TContext> traverse,
        TContext context)
        where TContext : IEventState
    {
        foreach (var c in this._getDataLabelContainerViews())
        {
            if (context != null && context._cancel)
                break;
            traverse(c, context);
        }
    }

    /// <summary>
    /// 为PointView应用条件格式.
    /// </summary>
    public void _applyConditionFormattingRules()
    {
        // Every rule is offered to the views in list order, and the after-hook runs once
        // afterwards even when the rule list is empty.
        foreach (var rule in this._plotConditionFormattingRules_)
        {
            this._applyConditionFormattingRule(rule);
        }

        this._afterApplyConditionFormattingRules();
    }

    /// <summary>
    /// 为PointView应用指定条件格式.
    /// </summary>
    protected virtual void _applyConditionFormattingRule(IConditionalFormattingRule rule)
    {
        // Only rules whose option type is exactly "Point" reach the point views here; other types
        // pass through without effect unless an override handles them.
        if (rule._option.type == "Point")
        {
            this._traversePointView<IEventState>(
            (pointView, traverseContext) =>
            {
                pointView._applyConditionFormattingRule(rule);
            }, null);
        }
    }

    protected virtual void _afterApplyConditionFormattingRules()
    {
        // Visits every point view from _getPointViews, including filtered ones.
        this._traversePointView<IEventState>(
            (pointView, traverseContext) =>
            {
                pointView._afterApplyConditionFormattingRules();
            }, null);
    }

    public IRectangle _rectangle() => this._rect_;

    protected void __rect_(IRectangle rect)
    {
        this._rect_ = rect;
    }

    /// <summary>
    /// In the base class this only stores the rectangle; subclasses build their visual views by
    /// overriding BuildVisualViews.
    /// </summary>
    public void _layout(IRenderSurface renderer, IRectangle rect, IRenderState state)
    {
        this.BuildVisualViews(renderer, rect, state);
    }

    public IPlotView2 _plotAreaView() => this._getLayoutView()._getPlotAreaView();

    public IPlotListView _plotListView() =>
        this._getLayoutView()._coordinateSystemView(this._plotDefinition_.coordinateSystemDefinition)
            ._getPlotListView();

    /// <summary>
    /// Keeps only point views whose _isFiltered returns false.
    /// </summary>
    public List<IChartPointView> _filterPointViews() => this._getPointViews().filter(t => !t._isFiltered());

    /// <summary>
    /// 获取高亮覆盖层.
    /// </summary>
    public virtual List<IAdornedView> _getAdornerSelectingViews()
    {
        List<IAdornedView> result = new List<IAdornedView>();
        // A point must be unfiltered, selected and visible to be returned; for example, a selected
        // but hidden point is left out.
        foreach (var pointView in this._filterPointViews())
        {
            if (pointView._isSelected() && pointView._isVisible())
            {
                result.Push(pointView);
            }
        }

        return result;
    }

    public ILabelBase _dataPointDataLabelOption()
    {
        // Returns the option of the first label definition with scope "Point", or null when there
        // is none.
        foreach (var d in this._plotDefinition_._dataLabelDefinitions())
        {
            if (d._getDataLabelOption().scope == "Point")
                return d._getDataLabelOption();
        }

        return null;
    }

    public virtual TooltipOption _dataPointTooltipOption()
    {
        // Searches the plot option's tooltip list, and the first entry with scope "Point" wins.
        foreach (var t in this.option.config.tooltip)
        {
            if (t.scope == "Point")
                return t;
        }

        return null;
    }

    public IDataLabelDefinition _textDefinition()
    {
        // Returns the definition itself, not its option, for the first label with scope "Text";
        // null when absent.
        foreach (var d in this._plotDefinition_._dataLabelDefinitions())
        {
            if (d._getDataLabelOption().scope == "Text")
                return d;
        }

        return null;
    }

    protected override string GetGroupName() => "Plot";

    protected virtual void _attachCoordinateSystem(List<IAxis2> axisOptions)
    {
    }

    /// <summary>
    /// Per-point layout lists are laid out first, and points without one are skipped.
    /// </summary>
    public virtual void _layoutData()
    {
        this._traversePointView<IEventState>(
            (pointView, traverseContext) =>
            {
                if (pointView._pointLayoutListView() != null)
                    pointView._pointLayoutListView()._layoutData();
            }, null);

        // Subclass hook for output data, run after point layout and before the coordinate system
        // is attached.
        this.__layoutDatForCreateOutputData();
        var plotDefinition = this._plotDefinition_;
        this._attachCoordinateSystem(plotDefinition._axisOptions);
        // Runs last, so formatting and addition views work on data that has already been laid out.
        this.OnPrepareLayout();
    }

    protected virtual void __layoutDatForCreateOutputData()
    {
    }

    protected virtual void OnPrepareLayout()
    {
        // Formatting rules are applied before any addition view calls useData.
        this._applyConditionFormattingRules();

        //处理附加覆盖项.
        this._traverseAdditionView<IEventState>(
            (adr, traverseContext) =>
            {
                // Overlay views are handled before label containers, following the order built in
                // _getAdditionViews.
                adr.useData();
            }, null);
    }

    /// <summary>
    /// 为创建DataLabelsRenderer的实例并返回.
    /// </summary>
    public virtual ILabelRenderer _getDataLabelsRender() =>
        new OverlappingLabelRenderer(this._dataPointDataLabelOption().overlappingLabels);

    /// <summary>
    /// 使用相应数据，计算输出.
    /// </summary>
    protected virtual void BuildVisualViews(IRenderSurface renderer, IRectangle rect,
        IRenderState state)
    {
        // Subclasses that override this must still store the rectangle, since _rectangle returns
        // this field.
        this.__rect_(rect);
    }

    protected override void RenderContent(IRenderSurface renderer, IRenderState state)
    {
        // The adorners are flushed only after the base content has been rendered.
        base.RenderContent(renderer, state);
        this._adornerRenderer_._flush(renderer, state);
    }

    /// <summary>
    /// 查询可选点成员.
    /// </summary>
    public virtual List<IChartPointView> _query(string selector)
    {
        var traverseResult = new List<IChartPointView>();
        T1 plotDefinition = this._plotDefinition_;
        PluginCollection plugins = plotDefinition._pluginCollection;

        // The selector is parsed once with the definition's plugins and then evaluated against
        // each point view.
        var query = new ExpressionFilter(selector, plugins);

        // Traverses every point view, filtered ones included, so a query can match points that
        // _filterPointViews would drop.
        this._traversePointView<IEventState>(
            (pointView, traverseContext) =>
            {
                if (query.evaluate(pointView))
                {
                    traverseResult.Push(pointView);
                }
            }, null);

        return traverseResult;
    }


    /// <summary>
    /// 创建Plot条件化格式定义.
    /// </summary>
    protected virtual List<IConditionalFormattingRule> CreateFormattingRules(List<OverlayRule> plotConditionalFormattingOptions)
    {
        var result = new List<IConditionalFormattingRule>();

        foreach (var option in plotConditionalFormattingOptions)
        {
            // Null entries in the option list are skipped.
            if (option != null)
            {
                // The builder set is fetched again for each option.
                var builder = ConditionalFormattingRuleBuilderSet._defaultBuildInConditionalFormattingRuleBuilders();

                var rule = builder._conditionalFormattingRule(option,
                    this._plotDefinition_._plotConfigOption.plugins, this._plotDefinition_._pluginCollection);
                if (rule != null)
                {
                    result.Push(rule);
                }
                else
                {
                    // Fallback when no builder produces a rule: for example, a "DataLabel" option
                    // gets a SeriesBinder, while an option of any other unmatched type is dropped.
                    if (option.type == "Point")
                    {
                        result.Push<IConditionalFormattingRule>(new PlotElementBinder(option, this._plotDefinition_._plotConfigOption.plugins,
                            this._plotDefinition_._pluginCollection));
                    }
                    else if (option.type == "DataLabel")
                    {
                        result.Push<IConditionalFormattingRule>(new SeriesBinder(option, this._plotDefinition_._plotConfigOption.plugins,
                            this._plotDefinition_._pluginCollection));
                    }
                }
            }
        }

        return result;
    }

    public void _generateOverlays()
    {
        // Calling _getOverlayViews here creates the overlay views first if they have not been
        // built yet.
        foreach (var overlayView in this._getOverlayViews())
        {
            overlayView._buildOverlayItemViews();
        }
    }

    #region IChart

    public GrapeCity.DataVisualization.Options.ElementType ElementType => GrapeCity.DataVisualization.Options.ElementType.Plot;
    public IElementView parent => this._getLayoutView();
    /// <summary>
    /// Point views that do not implement IChartItem become null in the cast and are then removed.
    /// </summary>
    public List<IChartItem> points => this._getPointViews().Map(t => t as IChartItem).filter(t => t != null);
    public List<object> items => this._plotDataModel_._dataSlices._items;
    public PlotOption2 option => this._plotDefinition_._plotOption;
    /// <summary>
    /// Overlays whose model conversion yields null are left out.
    /// </summary>
    public List<IOverlayOptionHolder> overlays => this._getOverlayViews().Map(t => OverlayModelFactory._toOverlayModel(t)).filter(t => t != null);
    public string name => this._plotDefinition_._getType();

    #endregion

    #region IPlotView

    /// <summary>
    /// 颜色自动迭代器.
    /// </summary>
    public IColorIterator _colorIterator
    {
        get => this._colorIteratorValue_;
        private set => this._colorIteratorValue_ = value;
    }

    /// <summary>
    /// 获取覆盖层.
    /// </summary>
    public List<IOverlayViewBase> _getOverlayViews()
    {
        // The list is built on first call only, from the overlay definitions.
        if (this._overlayViews_ == null)
        {
            this._overlayViews_ = new List<IOverlayViewBase>();
            T1 plotDefinition = this._plotDefinition_;

            foreach (var definition in plotDefinition._overlayDefinitions())
            {
                var view = this._makeOverlayView_(definition);

                if (view != null)
                    this._overlayViews_.Push(view);
            }
        }

        return this._overlayViews_;
    }

    private IOverlayViewBase _makeOverlayView_(IOverlayDefinition definition)
    {
        // Null definitions produce no view, and the caller then skips adding them.
        if (definition != null)
            return definition._buildOverlayView(this);

        return null;
    }

    /// <summary>
    /// 获取标签容器.
    /// </summary>
    private List<IDataLabelView> _getDataLabelContainerViews()
    {
        // The list is built on first call only, from the data label definitions.
        if (this._dataLabelContainerViews_ == null)
        {
            this._dataLabelContainerViews_ = new List<IDataLabelView>();
            T1 plotDefinition = this._plotDefinition_;

            foreach (var definition in plotDefinition._dataLabelDefinitions())
            {
                var view = this._makeLabelContainerView_(definition);

                if (view != null)
                    this._dataLabelContainerViews_.Push(view);
            }
        }

        return this._dataLabelContainerViews_;
    }

    /// <summary>
    /// Virtual, so subclasses can change how a label container view is built; returning null keeps
    /// the definition out of the list.
    /// </summary>
    protected virtual IDataLabelView _makeLabelContainerView_(IDataLabelDefinition definition)
    {
        if (definition != null)
            return definition._buildLabelContainerView(this);

        return null;
    }

    /// <summary>
    /// 获取附加覆盖项.
    /// </summary>
    private List<IPlotAdditionView> _getAdditionViews()
    {
        //已经创建过的返回
        if (this._additionViews_ != null)
            return this._additionViews_;
        //没有则创建
        this._additionViews_ = new List<IPlotAdditionView>();
        // Overlays come first and label containers second; both source lists are created on demand
        // if needed.
        this._additionViews_.Push<IPlotAdditionView>(this._getOverlayViews().toArray());
        this._additionViews_.Push<IPlotAdditionView>(this._getDataLabelContainerViews().toArray());
        return this._additionViews_;
    }

    #endregion

    public ICoordinateSystemView _coordinateSystemView() => this._plotListView()._getCoordinateSystemView();

    /// <summary>
    /// The ID is the layout view's ID plus the decorated name, computed once; a later change in
    /// plot order does not update it.
    /// </summary>
    public string GetId() => this._id_ ??= this._getLayoutView().GetId() + this.DecorateName();

    protected virtual string DecorateName()
    {
        // Position of this view among the layout's plot views; for example, the second plot gives
        // index 1, so "plot" + type name + "1" is serialized.
        var index = this._getLayoutView()._findAllPlotViews().indexOf(this);
        string indexPath = index.toString();
        var typeName = this._getDefinition()._getDataModelType();

        return PolygonHelper.SerializeValue("plot" + typeName + indexPath);
    }

    #region QueryInterface

    public override IInterfaceQuery queryInterface(string s)
    {
        // The names "plot", "parent" and "layout" all resolve to this view; any other name goes to
        // the base class.
        if (s is "plot" or "parent" or "layout")
            return this;
        else
            return base.queryInterface(s);
    }

    #endregion

    /// <summary>
    /// Hit testing at this level always reports no hit.
    /// </summary>
    public bool _contains(IPoint p) => false;

    /// <summary>
    /// Always false in this base class.
    /// </summary>
    public bool _cutOff() => false;
}
