/*
 * Represents one node of a hierarchical chart as a view and builds the whole view tree from the
 * model. The constructor keeps the parent view and, for each child model node, asks the subclass's
 * CreateChildView for a child view. Each node reads its value, summary and percentages from its
 * model and from the tree through its parent or the plot's root view. Labels and tooltips use a
 * template, either configured or built from the text/tooltip encodings, which the default template
 * engine parses and evaluates. Evaluation goes through a HierarchicalTokenValueProvider that calls
 * back into getTokenValue for percent, value and detail tokens.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using GrapeCity.DataVisualization.Options;

    internal abstract partial class HierarchicalPointAbstraction<TChartHierarchicalState, TParentView> : PlotElement<TChartHierarchicalState, IHierarchyValueNode>, IHierarchyPointView, IChartPointView, IView, IInterfaceQuery, IHoverable, IAdornedView, ISelectable, IIdentifiable, IConditionalFormattingHost, ILegendColorStyle, ILegendShapeStyle, ILegendSizeStyle, ILegendLightnessStyle, ILegendBackgroundStyle, IAnimatable, IElementView, IChartBinding, ISunburstNode, IChartItem, ISeriesElement, ITokenValueResolver, IIdentifierResolver, IDefaultFormatProvider
        where TChartHierarchicalState : IHierarchicalPlotView
        where TParentView : IHierarchyPointView
    {
        #region Fields and Consturctor

        /// <summary>
        /// Cached data label option, created on the first read of Text and reused after that.
        /// </summary>
        private ILabelBase _cloned_text;
        /// <summary>
        /// Cached summary value; it stays null until the first _getDataSummaryValue call and is
        /// never recomputed, so later changes to the model's summary are not reflected.
        /// </summary>
        private double? _valueSum;
        private bool? _isCalculatedLeaf = null;
        /// <summary>
        /// Parent node view, null for the root; the percentage methods return 1 when it is null,
        /// and the parent property falls back to the plot view.
        /// </summary>
        protected readonly TParentView _parentPointView;

        /// <summary>
        /// Supplied by the concrete subclass; a null result means that model child gets no view and
        /// is left out of _children.
        /// </summary>
        protected abstract IHierarchyPointView CreateChildView(IHierarchyValueNode viewModel);

        /// <summary>
        /// Children are created here, so building the root view recursively builds the entire
        /// subtree, with each child constructor creating its own children in turn.
        /// </summary>
        public HierarchicalPointAbstraction(TChartHierarchicalState hierState, TParentView parentPointView, IHierarchyValueNode viewModel, IPointStyleBuilder parameter)
            : base(hierState, viewModel, parameter)
        {
            _parentPointView = parentPointView;
            _children = _createChildren(viewModel);
        }

        #endregion
        #region Constructor Subroutine

        /// <summary>
        /// Combines the detail field names used up to this node's depth with the node's path. For
        /// example, fields Region and City at depth 2 with path [East, Boston] give "Region-City
        /// -&gt; East-Boston", which is then serialized with the "HierarchicalPoint" prefix.
        /// </summary>
        protected override string CreateIdSuffix()
        {
            var instancePath = $"{__createHierarchicalDefinitionString()} -> {string.Join("-", model.GetPath())}";
            return PolygonHelper.SerializeValue("HierarchicalPoint" + instancePath);
        }

        /// <summary>
        /// Keeps the model's child order; children for which CreateChildView returns null are
        /// skipped.
        /// </summary>
        private List<IHierarchyPointView> _createChildren(IHierarchyValueNode viewModel)
        {
            var viewsArray = new List<IHierarchyPointView>();
            foreach (var pointModelChild in viewModel._getChildren())
            {
                var pointViewChild = CreateChildView(pointModelChild);
                if (pointViewChild != null) viewsArray.Push(pointViewChild);
            }
            return viewsArray;
        }

        /// <summary>
        /// Takes the names of the first _depth() detail fields, joined with "-"; when the detail
        /// encoding is not multi-field the result is an empty string.
        /// </summary>
        private string __createHierarchicalDefinitionString()
            => Owner._getHierarchicalPlotDefinition()._detailDefinition() is IMultiFieldDetailEncoding detailDefinition
                ? string.Join("-", detailDefinition._dataFieldDefinitions.slice(0, model._depth()).Map(definition => definition._dataField._name))
                : "";

        #endregion
        #region Model Value Interface

        /// <summary>
        /// Passes 0 as the fallback, so a node with no model value counts as 0 in every sum and
        /// percentage below.
        /// </summary>
        public double _getDataValue() => EnumHelpers._toNonNullNumber(model._value(), 0);

        /// <summary>
        /// The summary is computed once and cached in _valueSum; a missing summary also falls back
        /// to 0.
        /// </summary>
        public double _getDataSummaryValue()
        {
            if (!_valueSum.HasValue)
                _valueSum = EnumHelpers._toNonNullNumber(model._getSummaryValue(), 0);
            return (double)_valueSum;
        }
        #endregion
        #region Data Filtering

        /// <summary>
        /// The measure filter inherited from the parent view is checked first and short-circuits
        /// the base filter check.
        /// </summary>
        public override bool _isFiltered()
        {
            if (__isMeasureFilteredFromParentView()) return true;
            return base._isFiltered();
        }
        #endregion
        #region Data Label Model Interface

        /// <summary>
        /// Built once from the plot's data point label option through the text definition's clone
        /// marker, then returned from the cache on later reads.
        /// </summary>
        public override ILabelBase Text
        {
            get
            {
                if (_cloned_text == null)
                    _cloned_text = _getPlotView()._textDefinition()._getDataLabelOptionCloneMarker()._cloneOf(_getPlotView()._dataPointDataLabelOption());
                return _cloned_text;
            }
        }
        #endregion
        #region Tooltip Model Interface

        /// <summary>
        /// Same lazy pattern as Text, but stored in the inherited tooltipModel field and based on
        /// the plot's data point tooltip option.
        /// </summary>
        public override TooltipOption tooltip
        {
            get
            {
                if (tooltipModel == null)
                    tooltipModel = PlotConfigTooltipOptionCloner._plotConfigTooltipOptionCloneMarker._cloneOf(_getPlotView()._dataPointTooltipOption());
                return tooltipModel;
            }
        }
        /// <summary>
        /// The template comes from GetTemplateText first and from BuildLegendTemplate only when
        /// that returns null. With no text encodings, or an empty template, no label is created.
        /// The evaluated result is split into lines, and a result with no lines also yields null.
        /// </summary>
        protected override ITextHolder CreateDataLabel()
        {
            var textEncodingDefinitions = Owner._getHierarchicalPlotDefinition()._encodingsDefinition._textEncodingDefinitions;
            string labelContent = null;
            if (textEncodingDefinitions != null && textEncodingDefinitions.Count > 0)
            {
                labelContent = this.GetTemplateText();
                if (labelContent == null) labelContent = this.BuildLegendTemplate(textEncodingDefinitions);
            }
            if (labelContent == null || labelContent == "")
                return null;
            var parser = TemplateParser._defaultSyntaxEngine();
            var syntax = parser.parse(labelContent);
            var pluginOption = this.GetPlotDefinition()._plotConfigOption.plugins;
            var pluginCollection = this.GetPlotDefinition()._pluginCollection;
            var context = new HierarchicalTokenValueProvider(this, textEncodingDefinitions, Owner._stringFormatting(), this);
            var result = parser.evaluate(syntax, new FormatContext(context, this, this), pluginOption, pluginCollection);
            var lines = _toLines(result);
            if (lines != null && lines.Count > 0)
                return new PointLabel(lines, this);
            return null;
        }

        /// <summary>
        /// Every detail field is recorded in usedFieldNames whatever this node's depth, and only
        /// levels below the depth produce a path expression. A text encoding whose field is also a
        /// detail field is skipped. For example, with detail fields Region and City and encodings
        /// City and Sales, only Sales gets a value section. Sections are joined with "::".
        /// </summary>
        protected override string BuildLegendTemplate(List<IAggregatedFieldEncoding> textEncodingDefinitions)
        {
            var templateValues = new List<string>();
            var usedFieldNames = new List<string>();
            var detailDefinition = Owner._getHierarchicalPlotDefinition()._detailDefinition();
            if (detailDefinition?._dataFieldDefinitions?.Count > 0)
            {
                var depth = this._depth();
                foreach (var item in detailDefinition._dataFieldDefinitions.Select((d, i) => (d, i)).ToList())
                {
                    string pathString = $"_path[{item.i}]";
                    if (item.i < depth)
                        templateValues = new List<string>() { $"get( get(it, '@host._detail'), '{pathString}')" };
                    usedFieldNames.Push($"{item.d._dataField._name}");
                }
            }

            foreach (var encodingDefinition in textEncodingDefinitions)
            {
                var fieldName = encodingDefinition._getFieldDefinition()._dataField._name;
                if (!usedFieldNames.AnyMatch(v => v == fieldName))
                {
                    string format = encodingDefinition._getFieldDefinition()._format;
                    templateValues.Push(TemplateStringHelper.getTemplateValueSection(fieldName, format, false));
                    usedFieldNames.Push(fieldName);
                }
            }
            return string.Join("::", templateValues);
        }

        /// <summary>
        /// Follows the same template choice as CreateDataLabel (configured template first, then a
        /// built one) but passes the old tooltip option to GetTooltipTemplate and converts the
        /// evaluated result to HTML instead of label lines.
        /// </summary>
        public override string _createTooltipHtmlContent(TooltipOption oldTooltipOption)
        {
            var tooltipEncodingDefinitions = Owner._getHierarchicalPlotDefinition()._encodingsDefinition._tooltipEncodingDefinitions;
            string tooltipContent = null;
            if (tooltipEncodingDefinitions != null && tooltipEncodingDefinitions.Count > 0)
            {
                tooltipContent = this.GetTooltipTemplate(oldTooltipOption);
                if (tooltipContent == null) tooltipContent = this.BuildTooltipTemplate(tooltipEncodingDefinitions);
            }
            var parser = TemplateParser._defaultSyntaxEngine();
            var syntax = parser.parse(tooltipContent);
            var pluginOption = this.GetPlotDefinition()._plotConfigOption.plugins;
            var pluginCollection = this.GetPlotDefinition()._pluginCollection;
            var context = new HierarchicalTokenValueProvider(this, tooltipEncodingDefinitions, Owner._stringFormatting(), this);
            var result = parser.evaluate(syntax, new FormatContext(context, this, this), pluginOption, pluginCollection);
            return ToHtml(result);
        }

        /// <summary>
        /// For each path level below this node's depth, this adds one table-style HTML row whose
        /// two cells both show that level's path entry. Encoding fields that are not detail fields
        /// then add one section each, with the tooltip flag set to true. Sections are joined with
        /// no separator.
        /// </summary>
        protected override string BuildTooltipTemplate(List<IAggregatedFieldEncoding> tooltipEncodingDefinitions)
        {
            var tooltipTemplateValues = new List<string>();
            var usedFieldNames = new List<string>();
            var detailDefinition = Owner._getHierarchicalPlotDefinition()._detailDefinition();
            if (detailDefinition?._dataFieldDefinitions?.Count > 0)
            {
                var depth = this._depth();
                foreach (var (d, i) in detailDefinition._dataFieldDefinitions.Select((d, i) => (d, i)).ToList())
                {
                    string pathString = $"_path[{i}]";
                    if (i < depth)
                        tooltipTemplateValues.Push($"<div style='width: 100%; display: table'>" +
                            $"<span style='display: table-cell; text-align: left; color: #a6a6a6'>{"{{"}get(get(it, '@host._detail'), '{pathString}'){"}}"}</span>" +
                            $"<span style='display: table-cell; text-align: right; font-weight: bold; font-size: 120%'>{"{{"}get(get(it, '@host._detail'), '{pathString}'){"}}"}</span></div>");
                    usedFieldNames.Push($"{d._dataField._name}");
                }
            }
            foreach (var encodingDefinition in tooltipEncodingDefinitions)
            {
                var tooltipField = encodingDefinition._getFieldDefinition()._dataField._name;
                if (!usedFieldNames.AnyMatch(v => v == tooltipField))
                {
                    string format = encodingDefinition._getFieldDefinition()._format;
                    tooltipTemplateValues.Push(TemplateStringHelper.getTemplateValueSection(tooltipField, format, true));
                    usedFieldNames.Push(tooltipField);
                }
            }
            return string.Join("", tooltipTemplateValues);
        }

        #endregion
        #region Hierarchical View Interface

        /// <summary>
        /// The root node, which has no parent view, reports the plot view as its parent.
        /// </summary>
        public override IElementView parent => _parentPointView != null ? (IElementView)_parentPointView : _getPlotView();

        public string valueDefinition => model._valueDefinition();

        public AggregateValue detail => model.Key;

        public string Name => this._getName();

        public int depth => model._depth();

        public double? value => model._value();

        /// <summary>
        /// Each child view is converted to a sunburst model, and children whose conversion returns
        /// null are dropped.
        /// </summary>
        public List<ISunburstNode> children => _children.Map(c => HierarchicalPointModelConverter._toHierarchicalPointModel(c)).filter(p => p != null);

        public IHierarchicalPlotView _getHierarchicalPlotView() => (IHierarchicalPlotView)Owner;

        public string _getName() => model.GetName();

        /// <summary>
        /// Visits only the immediate children, through the shared array traverser; it does not
        /// recurse by itself.
        /// </summary>
        public void _traverseHierarchicalChildView<TContext>(IViewVisitor<IHierarchyPointView, TContext> visitor, TContext context) where TContext : IEventState
        {
            ViewArrayTraverser._traverseViewArray<IHierarchyPointView, IHierarchyPointView, TContext>(visitor, _children, context);
        }

        /// <summary>
        /// Pre-order depth-first walk. Cancellation is checked only on entry, so once a visitor
        /// sets _cancel every later call returns at once. A null context never cancels.
        /// </summary>
        public void _traverseHierarchicalPointView<TContext>(IViewVisitor<IHierarchyPointView, TContext> visitor, TContext context) where TContext : IEventState
        {
            if (context != null && context._cancel) return;
            visitor(this, context);
            foreach (var child in _children)
                child._traverseHierarchicalPointView(visitor, context);
        }

        /// <summary>
        /// Depth-first search that stops at the first selected node, checking this node before its
        /// descendants.
        /// </summary>
        public bool _hasSelectedPointView()
        {
            if (_isSelected()) return true;
            foreach (var child in _children)
                if (child._hasSelectedPointView()) return true;
            return false;
        }

        #endregion
        #region Calculated Views

        public List<IHierarchyPointView> _children { get; private set; }
        
        public int _depth() => model._depth();
        
        public List<string> GetPath() => model.GetPath();
        
        public AggregateValue GetKey() => model.Key;

        /// <summary>
        /// Share of this node among its siblings, including itself. For example, with sibling
        /// values 30, 50 and 20, the node with 30 gets 30 / 100 = 0.3. A zero sibling sum gives 0,
        /// and the result is absolute, so negative values still give a positive share.
        /// </summary>
        public double _percentageDetail()
        {
            if (_parentPointView == null)
                return 1;

            double sum = 0;
            foreach (var point in _parentPointView._children)
                sum += point._getDataValue();
            if (sum == 0) return 0;

            return Math.Abs(_getDataValue() / sum);
        }

        /// <summary>
        /// Share of this node among every node at the same depth anywhere in the tree, gathered by
        /// a full walk from the root with a null context so the walk cannot be cancelled. For
        /// example, depth-2 values 10, 30 and 60 give the node with 30 a result of 0.3. A zero sum
        /// gives 0.
        /// </summary>
        public double _percentageLevel()
        {
            if (_parentPointView == null)
                return 1;

            var rootNode = _getHierarchicalPlotView()._getRootPointView();
            var sameLevelPoints = new List<IHierarchyPointView>();
            rootNode._traverseHierarchicalPointView<IEventState>(delegate (IHierarchyPointView p, IEventState c)
            {
                if (p._depth() == _depth())
                    sameLevelPoints.Push(p);
            }, null);
            double sum = sameLevelPoints.reduce((s, p) => s + p._getDataValue(), 0.0);
            if (sum == 0) return 0;

            return Math.Abs(_getDataValue() / sum);
        }

        /// <summary>
        /// Share of this node relative to the root's own data value, not a sum over the leaves. For
        /// example, a root value of 200 and a node value of 50 give 0.25; a root value of 0 gives
        /// 0.
        /// </summary>
        public double _percentagePlot()
        {
            if (_parentPointView == null)
                return 1;

            var rootNode = _getHierarchicalPlotView()._getRootPointView();
            var thisValue = _getDataValue();
            double sum = rootNode._getDataValue();
            if (sum == 0) return 0;

            return Math.Abs(thisValue / sum);
        }
        #endregion
        #region Plugin Token Interface

        public override IPlotViewBase _getPlotView() => (IPlotViewBase)Owner;

        /// <summary>
        /// Only the detail tokens get a default format, the owner's number format. The token is
        /// read from an ITokenExpression when possible and from syntaxExpression otherwise, and
        /// every other token gets null.
        /// </summary>
        public string _getDefaultFormat(IExpressionSyntax syntax)
        {
            var token = syntax is ITokenExpression tokenExpression ? tokenExpression.token : syntax.syntaxExpression;
            switch (token)
            {
                case TokenTable.DETAIL:
                case TokenTable.DETAIL_START:
                case TokenTable.DETAIL_END:
                    return Owner._stringFormatting().defaultFormat(DataType.Number, true);
                default: return null;
            }
        }

        public string _getDefaultFormatType() => null;

        public IFormatter _getStringFormatting() => Owner._stringFormatting();

        /// <summary>
        /// NAME yields the detail-percent label constant and VALUE yields the fraction from
        /// _percentageDetail; any other property gives null. The level and plot variants below
        /// follow the same pattern.
        /// </summary>
        private IStringFormatter _getPercentageDetailTokenValue(string propertyName)
        {
            if (propertyName == TokenTable.Percent.NAME)
            {
                return new FormattedValue(TokenTable.Percent.DETAIL_NAME, Owner._stringFormatting());
            }
            if (propertyName == TokenTable.Percent.VALUE)
            {
                return new FormattedValue(_percentageDetail(), Owner._stringFormatting());
            }

            return null;
        }

        private IStringFormatter _getPercentageLevelTokenValue(string propertyName)
        {
            if (propertyName == TokenTable.Percent.NAME)
            {
                return new FormattedValue(TokenTable.Percent.LEVEL_NAME, Owner._stringFormatting());
            }
            if (propertyName == TokenTable.Percent.VALUE)
            {
                return new FormattedValue(_percentageLevel(), Owner._stringFormatting());
            }

            return null;
        }

        private IStringFormatter _getPercentagePlotTokenValue(string propertyName)
        {
            if (propertyName == TokenTable.Percent.NAME)
            {
                return new FormattedValue(TokenTable.Percent.PLOT_NAME, Owner._stringFormatting());
            }
            if (propertyName == TokenTable.Percent.VALUE)
            {
                return new FormattedValue(_percentagePlot(), Owner._stringFormatting());
            }

            return null;
        }

        /// <summary>
        /// VALUE yields the value field's name, TEXT yields the aggregated field value using the
        /// definition's aggregate, and AGGREGATE yields the aggregate's name. A missing piece, or
        /// any other property, gives null.
        /// </summary>
        private IStringFormatter _getValueTokenValue(string propertyName)
        {
            var valueDefinition = Owner._getHierarchicalPlotDefinition()._valueDefinition();
            if (propertyName == TokenTable.Value.VALUE)
            {
                var fieldName = valueDefinition._getDataFieldDefinition()._dataField._name;
                if (fieldName != null)
                {
                    return new FormattedValue(fieldName, Owner._stringFormatting());
                }
            }
            if (propertyName == TokenTable.Value.TEXT)
            {
                var aggregateResult = _getAggregateValue(valueDefinition._getDataFieldDefinition()._dataField, valueDefinition._getAggregate());
                if (aggregateResult != null)
                {
                    return new FormattedValue(aggregateResult, Owner._stringFormatting());
                }
            }
            if (propertyName == TokenTable.Value.AGGREGATE)
            {
                var aggregate = valueDefinition._getAggregate();
                if (aggregate != null)
                {
                    var aggregateString = ValueConverter.AggregateToString(aggregate.Value);
                    if (aggregateString != null) return new FormattedValue(aggregateString, Owner._stringFormatting());
                }
            }
            return null;
        }

        /// <summary>
        /// With no level, the detail definition at this node's own deepest level (depth - 1) is
        /// used; a given level must be below the depth. For example, at depth 3, a null level
        /// selects index 2, level 1 selects index 1 and level 3 selects nothing. The root (depth 0)
        /// always gives null.
        /// </summary>
        private IStringFormatter _getDetailTokenValue(string propertyName, double? level)
        {
            var pointDetailDefinition = Owner._getHierarchicalPlotDefinition()._detailDefinition();
            if (pointDetailDefinition?._dataFieldDefinitions?.Count > 0)
            {
                IDataFieldDefinition detailDefinition = null;

                var definitions = pointDetailDefinition._dataFieldDefinitions;
                var depth = this._depth();
                if (depth <= 0) return null;

                if (level == null)
                    detailDefinition = definitions.Get(depth - 1);
                else if (level < depth) detailDefinition = definitions.Get(level);

                if (detailDefinition != null)
                {
                    if (propertyName == TokenTable.Detail.NAME)
                    {
                        var label = detailDefinition._label;
                        if (label != null)
                            return new FormattedValue(label, Owner._stringFormatting());
                    }
                    if (propertyName == TokenTable.Detail.VALUE)
                    {
                        // The detail value is always aggregated with Average, regardless of the
                        // value definition's aggregate.
                        var value = _getAggregateValue(detailDefinition._dataField, Aggregate.Average);
                        if (value != null)
                            return new FormattedValue(value, Owner._stringFormatting());
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Dispatches on the token type to the matching helper; param3 is used only as the detail
        /// level, and a null or unknown token type gives null.
        /// </summary>
        public IStringFormatter getTokenValue(string tokenType, string propertyName, double? param3)
        {
            if (tokenType == null) return null;
            if (tokenType == TokenTable.PERCENT_DETAIL) return _getPercentageDetailTokenValue(propertyName);
            if (tokenType == TokenTable.PERCENT_LEVEL) return _getPercentageLevelTokenValue(propertyName);
            if (tokenType == TokenTable.PERCENT_PLOT) return _getPercentagePlotTokenValue(propertyName);
            if (tokenType == TokenTable.VALUE) return _getValueTokenValue(propertyName);
            if (tokenType == TokenTable.DETAIL) return _getDetailTokenValue(propertyName, param3);
            return null;
        }

        public object getIdentifierValue(string propertyName) => IdentifierResolver.getIdentifierValue(this, propertyName);

        #endregion
        #region Model Quring Interface

        /// <summary>
        /// Answers directly for IHierarchyPointView and this class's own name, and defers every
        /// other interface name to the base class.
        /// </summary>
        public override IInterfaceQuery queryInterface(string className)
        {
            if (className == nameof(IHierarchyPointView) || className == nameof(HierarchicalPointAbstraction<TChartHierarchicalState, TParentView>))
                return this;
            return base.queryInterface(className);
        }

        #endregion
    }
}
