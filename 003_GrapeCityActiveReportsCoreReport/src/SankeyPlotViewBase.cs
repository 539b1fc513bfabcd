/*
 * Base for Sankey plot views that holds the node views, the flow views and a combined list of
 * visual views, and routes plot-level operations to them. Conditional formatting rules are built
 * from overlay rules, then dispatched by rule type to the node views or to the flow views,
 * followed by a post-step on both. Drawing sorts the visual views with the definition's order
 * comparer and renders them in that order; hit testing walks the same list backwards, so after a
 * draw the last rendered view is tested first. Flow views serve as the plot's point views, while
 * only node selection decides _hasSelectedPointView.
 */
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal abstract class SankeyPlotViewBase<T0, T1, T2, T3> : PlotBase2<T0, T1, ISankeyFlowCollection, T3>, ISankeyPlotView, IPlotViewBase, IView, IInterfaceQuery, IIdentifiable, IElementView, IChartBinding, ISankeyDataModel, IPlotModel
        where T0 : IPlotAreaView where T1 : ISankeyPlotDataModel where T2: ISankeyNodeView where T3: ISankeyFlowView
    {
        /// <summary>
        /// Both are created once in the constructor and are readonly afterward.
        /// </summary>
        protected readonly IPointStyleBuilder defaultTheme;
        protected readonly INodeStyleBuilder defaultNodeStyleBuilder;
        public abstract ISankeyPlotDataModel _getSankeyPlotDefinition();
        /// <summary>
        /// Subclasses decide which views are visited and in what order; callers in this class pass
        /// a null context.
        /// </summary>
        public abstract void _traverseNodeView<TContext>(IViewVisitor<ISankeyNodeView, TContext> action, TContext context) where TContext : IEventState;
        public abstract void _traverseFlowView<TContext>(IViewVisitor<ISankeyFlowView, TContext> action, TContext context) where TContext : IEventState;
  
        public SankeyPlotViewBase(T0 plot, T1 plotDefinition, ISankeyFlowCollection sandbox) : base(plot, plotDefinition, sandbox)
        {
            // All three lists start empty; nothing in this class adds to them.
            _visualViews = new System.Collections.Generic.List<IView>();
            _flowViews = new System.Collections.Generic.List<T3>();
            _nodeViews = new System.Collections.Generic.List<T2>();
            defaultTheme = new SankeyPointStyleBuilder(false);
            defaultNodeStyleBuilder = new SankeyNodeStyleBuilder(null);
        }

        public System.Collections.Generic.List<T3> _flowViews {get; private set;}
        public System.Collections.Generic.List<T2> _nodeViews {get; private set;}
        
        /// <summary>
        /// Dispatches by rule type: one type goes to the node views, two other types go to the flow
        /// views, and a rule of any other type does nothing here. The lambdas ignore the context,
        /// which is why null is passed.
        /// </summary>
        protected override void _applyConditionFormattingRule(IConditionalFormattingRule rule)
        {
            if (rule._option.type == TextResources.DecodeText("ۨ۟۬۬ۢۤۡۚۘۢۖۜۢۗ۫ۖۥۢۢ۬ۗۜ۠ۙ", 60295))
            {
                _traverseNodeView<IEventState>((nodeView, context) => nodeView._applyConditionFormattingRule(rule), null);
            }
            else if(rule._option.type == TextResources.DecodeText("۟ۧۡۘۧۡۥۡۛۚۥۦۛۧۘ۟ۚۡۛۘۦۢۗۢۖۥۧ۱", 58309) ||
                    rule._option.type == TextResources.DecodeText("ۘۛۡۘۥۖۜۘۨۘۨۘۥ۬ۜۘۘۤۘۙۖۘ۬۫ۨۗۘۘۖۘۘۙۜۘ۳", 61254))
            {
                _traverseFlowView<IEventState>((flowView, context) => flowView._applyConditionFormattingRule(rule), null);
            }
        }

        /// <summary>
        /// Runs after all rules have been applied: node views first, then flow views.
        /// </summary>
        protected override void _afterApplyConditionFormattingRules()
        {
            _traverseNodeView<IEventState>((nodeView, argc) => nodeView._afterApplyConditionFormattingRules(), null);
            _traverseFlowView<IEventState>((flowView, argc) => flowView._afterApplyConditionFormattingRules(), null);
        }

        /// <summary>
        /// Null entries are skipped. Each rule goes first to the built-in builder set; only when
        /// that returns null are the type checks made, giving an element binder over chart point
        /// views for two types or over node views for one type. Rules that match nothing are
        /// dropped, and the output keeps input order.
        /// </summary>
        protected override System.Collections.Generic.List<IConditionalFormattingRule> CreateFormattingRules(System.Collections.Generic.List<OverlayRule> rules)
        {
            var list = new System.Collections.Generic.List<IConditionalFormattingRule>();
            foreach (var rule in rules)
            {
                if (rule != null)
                {
                    var srule = ConditionalFormattingRuleBuilderSet._defaultBuildInConditionalFormattingRuleBuilders()._conditionalFormattingRule(rule, _plotDefinition_._plotConfigOption.plugins, _plotDefinition_._pluginCollection);
                    if (srule != null)
                    {
                        ArrayExtensions.Push(list, srule);
                    }
                    else if (rule.type == TextResources.DecodeText("ۚۨۚۙۤۜۡۤۘۨۘ۠۬ۡۥۘۚۙ۬ۢۚۖ۟۠ۥۡۥۤۨۗۢ۫ۧۖۢ۠ۗ۲", 63389) ||
                        rule.type == TextResources.DecodeText("ۢۘۗۤۢۨۢۜۡۤۙۤۘۛۙ۠ۨۛۦۜۗۨۖۘۥۘۨۘۘ۱", 58347))
                    {
                        ArrayExtensions.Push(list, new ElementBinderBase<IChartPointView>(rule, _plotDefinition_._plotConfigOption.plugins, _plotDefinition_._pluginCollection));
                    }
                    else if (rule.type == TextResources.DecodeText("۟ۤۘۛۡۥۧ۬ۜۘۡۥۧ۟ۡۗۚۘۙۥۦۥۘۖۘ۠ۘۡ۟ۨۖۡۘۦۨۡۜ۲", 61625))
                    {
                        ArrayExtensions.Push(list, new ElementBinderBase<ISankeyNodeView>(rule, _plotDefinition_._plotConfigOption.plugins, _plotDefinition_._pluginCollection));
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Returns null at once for a different z level; otherwise checks visual views from last to
        /// first and returns the first hit, so with three views the one at index 2 is tried before
        /// indexes 1 and 0.
        /// </summary>
        public override PlotElementInfo _hitTest(IPoint p, int zLevel, IPredicate<PlotElementInfo> filter)
        {
            if (_zLevel != zLevel)
            {
                return null;
            }

            for (int i = _visualViews.Count - 1; i >= 0; i--)
            {
                var hit = ArrayExtensions.Get(_visualViews, i)._hitTest(p, zLevel, filter);
                if (hit != null)
                {
                    return hit;
                }
            }
            return null;
        }

        /// <summary>
        /// Data-point tooltips use the flow tooltip option, consistent with flows being the point
        /// views.
        /// </summary>
        public override TooltipOption _dataPointTooltipOption()
        {
            return _getSankeyPlotDefinition()._getFlowTooltipOption();
        }

        /// <summary>
        /// Node views are listed before flow views; a view must be both selected and visible to be
        /// included.
        /// </summary>
        public override System.Collections.Generic.List<IAdornedView> _getAdornerSelectingViews()
        {
            var list = new System.Collections.Generic.List<IAdornedView>();
            foreach (var view in _nodeViews)
            {
                if (view._isSelected() && view._isVisible())
                {
                    ArrayExtensions.Push(list, (IAdornedView)view);
                }
            }

            foreach (var view in _flowViews)
            {
                if (view._isSelected() && view._isVisible())
                {
                    ArrayExtensions.Push(list, (IAdornedView)view);
                }
            }
            return list;
        }

        /// <summary>
        /// Only when the label's option is the very same object as the plot's node text option is a
        /// Default overlapping setting changed to hide before the base builds the view. The write
        /// goes to that shared option object, so later reads of it also see hide.
        /// </summary>
        protected override IDataLabelView _makeLabelContainerView_(IDataLabelDefinition label)
        {
            if (_plotDefinition_._getNodeTextOption() is DataLabelOptions2 datalabelOption && ReferenceEquals(datalabelOption, label._getDataLabelOption()))
            {
                if (datalabelOption.overlappingLabels == OverlappingLabels.Default)
                {
                    datalabelOption.overlappingLabels = OverlappingLabels.hide;
                }
            }
            return base._makeLabelContainerView_(label);
        }

        public override void Draw(IRenderSurface renderer, IRenderState context)
        {
            // Sorts in place on every draw, so after a Draw the list order follows the comparer,
            // which _hitTest then walks in reverse.
            ArrayExtensions.Sort(_visualViews, _compareVisualView);
            foreach (var view in _visualViews)
            {
                view._render(renderer, context);
            }
        }

        public System.Collections.Generic.List<IView> _visualViews {get; private set;}

        /// <summary>
        /// Only node selection counts here; selected flows never make this true.
        /// </summary>
        public override bool _hasSelectedPointView()
        {
            foreach (var nodeView in _nodeViews)
            {
                if (nodeView._isSelected())
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Only flow views are returned as point views; node views are left out.
        /// </summary>
        public override System.Collections.Generic.List<IChartPointView> _getPointViews()
        {
            return ArrayExtensions.asArray<IChartPointView>(_flowViews);
        }

        /// <summary>
        /// Each read maps every view through its model conversion into a new list; flows below
        /// works the same way.
        /// </summary>
        public System.Collections.Generic.List<ISankeyNodeModel> nodes => ArrayExtensions.Map(_nodeViews, nodeView => nodeView._toSankeyNodeModel());

        public System.Collections.Generic.List<ISankeyFlowModel> flows => ArrayExtensions.Map(_flowViews, flowView => flowView._toSankeyFlowModel());

        /// <summary>
        /// Delegates to the definition's comparer, so the definition controls both draw order and
        /// hit-test order.
        /// </summary>
        private double _compareVisualView(IView x, IView y)
        {
            return _getSankeyPlotDefinition()._visualViewOrderComparer._compare(x, y);
        }
    }
}
