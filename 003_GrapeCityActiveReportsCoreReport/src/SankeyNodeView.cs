/*
 * Represents one node of a Sankey plot as a view that keeps its own selection and hover flags and
 * lazily built visuals, while subclasses supply shape, weight, index, adorner points and tooltip
 * text. The constructor copies the plot definition's node text and tooltip options so each node
 * holds its own copies, and it asks the style builder for a palette color once. The style and the
 * adorner locations are created on first access and cached; ResetAdornerLocations drops the
 * location cache so the next read rebuilds it. At draw time BuildCombinedStyle layers the base
 * node style with selection, non-selection and hover styles. Tooltips turn subclass content into
 * HTML and pair it with a style merged from chart, plot and tooltip options.
 */
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal abstract class SankeyNodeView : ChartElement3<ISankeyPlotView>, ISankeyNodeView, IView, IInterfaceQuery, IHoverable, IAdornedView, ISelectable, IConditionalFormattingHost, ISankeyNodeModel, IElementView, IChartBinding, ITooltipContentHost, ITooltipProvider, IShapeContainer
    {
        /// <summary>
        /// The order of steps matters: _nodeStyleBuilder must be set before the palette color is
        /// built. The color builder receives this node while it is still being constructed, so only
        /// _value and the two cloned options are set when it runs. A null builder falls back to a
        /// default SankeyNodeStyleBuilder.
        /// </summary>
        public SankeyNodeView(ISankeyPlotView viewContext, AggregateValue value, INodeStyleBuilder nodeStyleBuilder = null) : base(viewContext)
        {
            _value = value;
            _nodeStyleBuilder = nodeStyleBuilder ?? new SankeyNodeStyleBuilder(null);
            // Each node keeps its own copy made by the cloner rather than the definition's option
            // object; the field stays null when the definition has no node text option, and the
            // same holds for the tooltip option below.
            _textOption = CloneTextOption(_getSankeyPlotView()._getSankeyPlotDefinition());
            _tooltipOption = CloneTooltipOption(_getSankeyPlotView()._getSankeyPlotDefinition());
            _paletteColor = _nodeStyleBuilder._nodeColorBuilder._buildNodeColor(this);
        }
        #region data members
        public AggregateValue _value {get; private set;}

        public INodeStyleBuilder _nodeStyleBuilder {get; private set;}

        public DataLabelOptions2 _textOption {get; private set;}

        public TooltipOption _tooltipOption {get; private set;}

        /// <summary>
        /// Get-only and fixed at construction, so later selection or hover changes never recompute
        /// it.
        /// </summary>
        public IColor _paletteColor {get;}

        /// <summary>
        /// Stays null until style is first read; _internalStyle relies on this to tell a
        /// never-requested style apart from one that exists.
        /// </summary>
        private ChartSeriesStyle nodeStyle;

        private bool selectedState;

        private bool hoverState;

        /// <summary>
        /// Cache for BuildAdornerLocations; null means not yet built or reset by
        /// ResetAdornerLocations.
        /// </summary>
        private System.Collections.Generic.List<IPoint> adornerLocations;

        #endregion

        #region implement ISankeyNodeModel

        public AggregateValue value => _value;

        public DataLabelOptions2 text => _textOption;

        public TooltipOption tooltip => _tooltipOption;

        /// <summary>
        /// Created from the plot's node config on first read; later reads return the same cached
        /// instance, so changes made through it persist for this node.
        /// </summary>
        public IMarkerStyle style
        {
            get
            {
                if (nodeStyle == null)
                {
                    nodeStyle = CreateStyle();
                }
                return nodeStyle;
            }
        }

        public bool hover
        {
            get
            {
                return _isHover();
            }
            set
            {
                _updateHover(value);
            } 
        }

        public bool selected
        {
            get
            {
                return _isSelected();
            }
            set
            {
                _updateSelected(value);
            }
        }

        public ElementType ElementType => ElementType.SeNode;

        #endregion

        #region implement ISankeyNodeView

        public IElementView parent => _getSankeyPlotView();

        public ISankeyPlotView _getSankeyPlotView()
        {
            return Owner;
        }

        public ISankeyNodeModel _toSankeyNodeModel()
        {
            return this;
        }

        /// <summary>
        /// Returns the cached style only when it exists and reports itself changed; a node whose
        /// style was never read, or was read but not changed, yields null.
        /// </summary>
        public IMarkerStyle _internalStyle()
        {
            if (nodeStyle != null && nodeStyle._isChanged())
            {
                return nodeStyle;
            }
            return null;
        }

        public bool _isHover()
        {
            return hoverState;
        }

        /// <summary>
        /// Only stores the flag; nothing here redraws or clears the cached style or adorner
        /// locations, and _updateSelected below behaves the same way.
        /// </summary>
        public void _updateHover(bool isHover)
        {
            if (hoverState != isHover)
            {
                hoverState = isHover;
            }
        }

        /// <summary>
        /// Built once from the subclass and reused until ResetAdornerLocations clears it.
        /// </summary>
        public System.Collections.Generic.List<IPoint> _getAdornerLocations()
        {
            if (adornerLocations == null)
            {
                adornerLocations = BuildAdornerLocations();
            }
            return adornerLocations;
        }

        protected void ResetAdornerLocations()
        {
            adornerLocations = null;
        }

        public bool _isSelected()
        {
            return selectedState;
        }

        public void _updateSelected(bool isSelected)
        {
            if (selectedState != isSelected)
            {
                selectedState = isSelected;
            }
        }

        /// <summary>
        /// The rule evaluates itself against this node; _afterApplyConditionFormattingRules is
        /// empty, so nodes run no post-processing step after the rules.
        /// </summary>
        public void _applyConditionFormattingRule(IConditionalFormattingRule rule)
        {
            rule._evaluate(this);
        }

        public void _afterApplyConditionFormattingRules()
        {
        }

        #endregion

        /// <summary>
        /// Reports no hit for any point, so queryRelatedTooltipViewModel below returns null
        /// whatever coordinates it gets.
        /// </summary>
        public bool contains(IPoint p)
        {
            return false;
        }

        /// <summary>
        /// Null or empty subclass content gives no tooltip; for example, content passed through
        /// BuildTooltipHtml that is only whitespace becomes an empty string, and this method then
        /// returns null.
        /// </summary>
        public TooltipContent _tooltipContent()
        {
            var content = _createTooltipHtmlContent(_tooltipOption);
            if (content != null && content.Length > 0)
            {
                var style = BuildTooltipStyle(_getSankeyPlotView()._getSankeyPlotDefinition(), _tooltipOption);
                return new StyledLabel(content, style);
            }

            return null;
        }

        public ITooltipContentHost queryRelatedTooltipViewModel(double x, double y)
        {
            if (contains(new Point2D(x, y)) && _tooltipContent() != null)
            {
                return this;
            }
            return null;
        }

        /// <summary>
        /// Six interface names resolve to this node itself; any other name is handed to the base
        /// class.
        /// </summary>
        public override IInterfaceQuery queryInterface(string type)
        {
            if (type == TextResources.DecodeText("ۖ۠۟ۢۢۙۤ۟ۘۜۤ۟۝۞ۡۧۜۘۛۨ۠ۘۡۖۚۦۤۚۗۙۜۦۨ۠ۥۘۘۜۥ۟۝۟۠۠", 62744) ||
                type == TextResources.DecodeText("ۙۖۘۨۢۙۧ۬ۘۡۦ۝ۙۨۘۘۨۜ۬۠ۥۘۨۘ۫ۢۧۥۡ۠ۦۜۛۨۛۥۖۢ۝", 61796) ||
                type == TextResources.DecodeText("ۤۘۘ۫۟ۜۥۛۦۧۡۡۦ۠ۙۚۙۘۘۜۤ۬ۘۘ۟ۥۘۘۜۚۙۛۘۙۗۡ۲", 58827) ||
                type == TextResources.DecodeText("ۘۚۧۨۤۘۡۙ۫ۤ۫ۦۙ۬ۜۦۢۘۘۥۧۘ۫ۘۗۖ۬ۧۤۛۥۥۙ۬ۥۤۘ", 61489) ||
                type == TextResources.DecodeText("ۤۦۜۤۘۖۛۚۧۥۜۢۘۨۤۘۡۦۡۙۙۚۗۧۨۦۙۖۖۘۘۤۛۙۘۚۘۧۛۦۘ۳", 59720) ||
                type == TextResources.DecodeText("۟ۛۥۧۙۧۖۤۚۢۙۘۘۡۤۘۘۨۧۘۧۨ۬ۧۥۤۨۡۜۘۡۘۧۧۘۦۤۦ۰", 62984)
                )
            {
                return this;
            }
            return base.queryInterface(type);
        }

        /// <summary>
        /// Builds a new one-element list on every read around whatever the subclass's _shape
        /// returns.
        /// </summary>
        public System.Collections.Generic.List<IShape>shapes
        {
            get
            {
                return new System.Collections.Generic.List<IShape>(){_shape()};
            }
        }

        #region private
        
        /// <summary>
        /// Uses the node config's style when a node config exists; otherwise the style is created
        /// from null.
        /// </summary>
        private ChartSeriesStyle CreateStyle()
        {
            var node = _getSankeyPlotView()._getSankeyPlotDefinition()._getSankeyPlotConfigOption().node;
            if (node != null)
            {
                return new ChartSeriesStyle(node.style);
            }
            return new ChartSeriesStyle(null);
        }


        private DataLabelOptions2 CloneTextOption(ISankeyPlotDataModel sankeyPlotDefinition)
        {
            var opt = sankeyPlotDefinition._getNodeTextOption();
            if (opt != null)
            {
                return PlotConfigTextOptionCloner._plotConfigTextOptionCloneMarker._cloneOf(opt) as DataLabelOptions2;
            }
            return null;
        }

        private TooltipOption CloneTooltipOption(ISankeyPlotDataModel sankeyPlotDefinition)
        {
            var opt = sankeyPlotDefinition._getNodeTooltipOption();
            if (opt != null)
            {
                return PlotConfigTooltipOptionCloner._plotConfigTooltipOptionCloneMarker._cloneOf(opt);
            }
            return null;
        }

        /// <summary>
        /// Styles are applied onto finalStyle in a fixed order: base node style, then either the
        /// selected or the unselected style, then the hover style. The selection pair is considered
        /// only when something in the plot area is selected, and the node counts as selected if its
        /// own flag or context.selected is set. For example, with a selection elsewhere and this
        /// node hovered but not selected, the order is base, unselected, hover. The base and hover
        /// styles are built for nodeView, the selection styles for this node.
        /// </summary>
        protected IStyle2 BuildCombinedStyle(INodeStyleBuilder nodeStyleBuilder, ISankeyNodeView nodeView, IRenderState context)
        {
            var style = nodeStyleBuilder._buildNodeStyle(nodeView);
            IStyle2 selectedStyle = null;
            IStyle2 unselectedStyle = null;
            IStyle2 hoverStyle = null;
            if (context.hasSelectionInPlotArea)
            {
                if (_isSelected() || context.selected)
                {
                    selectedStyle = nodeStyleBuilder._buildNodeSelectedStyle(this);
                }
                else
                {
                    unselectedStyle = nodeStyleBuilder._buildNodeUnselectedStyle(this);
                }
            }

            if (_isHover())
            {
                hoverStyle = nodeStyleBuilder._buildNodeHoverStyle(nodeView);
            }

            var finalStyle = StyleBuilder._buildStyle();
            StyleBuilder._applyAllStyle(finalStyle, style);
            StyleBuilder._applyAllStyle(finalStyle, selectedStyle);
            StyleBuilder._applyAllStyle(finalStyle, unselectedStyle);
            StyleBuilder._applyAllStyle(finalStyle, hoverStyle);
            return finalStyle;
        }

        /// <summary>
        /// Starts from a copy of the default text style and applies options from general to
        /// specific: chart-wide fill, line and text, then the tooltip's fill and line, then the
        /// plot text style, and the tooltip text style last.
        /// </summary>
        private IStyle2 BuildTooltipStyle(ISankeyPlotDataModel sankeyPlotDefinition, TooltipOption tooltipOption)
        {
            var style = ShapeStyleCloner._styleCloneMaker._cloneOf(BorderStyles._defaultTextStyle());
            var dvConfigOption = sankeyPlotDefinition._getDvConfigOption();
            ChartOptionConverter._applyFillStyleFromStyleOption(style, dvConfigOption.style);
            ChartOptionConverter._applyLineStyleFromStyleOption(style, dvConfigOption.style);
            ChartOptionConverter._applyTextStyleOption(style, dvConfigOption.textStyle);
            ChartOptionConverter._applyFillStyleFromStyleOption(style, tooltipOption.style);
            ChartOptionConverter._applyLineStyleFromStyleOption(style, tooltipOption.style);
            ChartOptionConverter._applyTextStyleOption(style, sankeyPlotDefinition._plotConfigOption.textStyle);
            ChartOptionConverter._applyTextStyleOption(style, tooltipOption.textStyle);
            return style;

        }

        #endregion

        #region protected
        /// <summary>
        /// Splits the content on a separator into lines; each line becomes one HTML line whose
        /// pieces come from FormatToken._parse. Null or whitespace-only content yields an empty
        /// string.
        /// </summary>
        protected string BuildTooltipHtml(string content)
        {
            if (content != null && StringExtensions.trim(content).Length > 0)
            {
                var lines = StringExtensions.split(content, TextResources.DecodeText("ۙۤۧۙۙۦۥۨۥ۪۪ۙۚۛۘۘۙۙۘۜۨۨۡۚ۬۠۬ۖۙۤۧۗۚ", 61227));
                var builder = new HtmlBuilder();
                foreach (var line in lines)
                {
                    builder._startLine();
                    foreach (var text in FormatToken._parse(line))
                    {
                        builder._append(text);
                    }
                    builder._endLine();
                }
                return builder.ToHtml();
            }
            return "";
        }
        /// <summary>
        /// Subclasses produce the raw tooltip content from the node's cloned tooltip option, which
        /// can be null.
        /// </summary>
        protected abstract string _createTooltipHtmlContent(TooltipOption tooltipOption);

        protected abstract System.Collections.Generic.List<IPoint> BuildAdornerLocations();

        #endregion

        #region query element type member

        /// <summary>
        /// Weight, index and shape come from subclasses; shapes wraps _shape, and nothing in this
        /// class calls _weight or _getIndex.
        /// </summary>
        public abstract double _weight();
        public abstract int _getIndex();

        protected abstract IShape _shape();


        #endregion
    }
}
