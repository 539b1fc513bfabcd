/*
 * Adapts a Sankey chart's series options into the node and flow settings the plot reads while
 * rendering. The constructor first resolves the series config into a SankeyConfig, then derives
 * from it the node and flow palettes, value color providers, color iterators, the node text option
 * and the node and flow tooltip options. The public accessors return these values and fall back to
 * the plot's shared palette or color iterator when the Sankey config defines none. The node label
 * container is built lazily on first request and appended to the base data labels.
 */
using GrapeCity.ActiveReports.Core.ReportItems.Chart.P;
using GrapeCity.DataVisualization.Chart;
using System.Collections.Generic;
using System.Text.Json;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal abstract class SankeyPlotBase<T0> : PlotBase<T0, ISankeyEncodings>, ISankeyPlotDataModel, IPlotDefinition2, IChartPluginHost, IAxisProvider, IPlotProvider, ILegendOptionPickPolicyProvider, IPaletteColorProviderHost
        where T0 : IPlotDefinition
    {
        #region State

        private ISankeyLabelContainer       _labelDefinition    = null;
        private readonly SankeyConfig       _config             ;
        private IPaletteColorProvider       _nodePalette        ;
        private IPaletteColorProvider       _flowPalette        ;
        private IColorIterator              _nodeIterator       ;
        private IColorIterator              _flowIterator       ;
        private DataLabelOptions2           _nodeTextOption     ;
        private TooltipOption               _nodeTooltipOption  ;
        private TooltipOption               _flowTooltipOption  ;

        #endregion State

        #region Constructor

        public SankeyPlotBase(
              T0 chart
            , ISchema set
            , PlotOption2 series
            , IPlotViewBuilder info
            , IPlotDataBuilder visualizationRangeService)
            : base(chart, set, series, info, visualizationRangeService, new SankeyEncodingBuilder(null), null, null)
        {
            // Must run first: every later step in this constructor reads _config, including the
            // text and tooltip readers.
            _config                     = _readConfig(series.config);
            // With no node section, _nodePalette stays null and _nodePaletteColorProvider falls
            // back to _getPaletteColorProvider().
            _nodePalette                = _config.node == null ? null : BuildPaletteColorProvider(_config.node.palette);
            // Without a node section, nodes share the plot's own value color provider instead of
            // one wrapped with a node palette.
            _nodeValueColorProvider     = _config.node == null ? _valueColorProvider : BuildValueColorProvider(_valueColorProvider, _config.node.palette);
            _flowPalette                = BuildPaletteColorProvider(_config.flow.palette);
            _flowValueColorProvider     = BuildValueColorProvider(_valueColorProvider, _config.flow.palette);
            // The iterators are built from the Sankey palettes only; the accessors below fall back
            // to the shared iterator when these are null.
            _nodeIterator               = CreateColorIterator(_nodePalette);
            _flowIterator               = CreateColorIterator(_flowPalette);
            _nodeTextOption             = _readNodeTextOption(series);
            _nodeTooltipOption          = _readNodeTooltipOption(series);
            _flowTooltipOption          = _readFlowTooltipOption(series);
            // Created last, and it reads this adapter's _hoverBehaviorPolicy while it is being
            // constructed.
            _visualViewOrderComparer    = new CompositeViewOrderComparer2(this);
        }

        #endregion Constructor

        #region Factory

        /// <summary>
        /// Starts with empty detail, value and two aggregated-field encoding lists, leaving the
        /// other slots null.
        /// </summary>
        protected override ISankeyEncodings CreateEncodingsDefinition() {
            return new SankeyEncodingDefinition(
                null,
                new List<IDetailEncoding>(),
                new List<IValueEncoding>(),
                null,
                null,
                null,
                null,
                null,
                new List<IAggregatedFieldEncoding>(),
                new List<IAggregatedFieldEncoding>());
        }

        /// <summary>
        /// The node label container, when one exists, is added after the base labels, so it comes
        /// last; otherwise the base list is returned unchanged.
        /// </summary>
        protected override List<IDataLabelDefinition> BuildDataLabelDefinitions(List<DataLabelOptions2> text, List<IPluginConfig> marker, PluginCollection next) {
            var annotations = base.BuildDataLabelDefinitions(text, marker, next);
            var labelDefinition = _getNodeLabelDefinition();
            if (labelDefinition != null) {
                annotations.Push(labelDefinition);
            }
            return annotations;
        }

        #endregion Factory

        #region Internal

        /// <summary>
        /// An existing SankeyConfig is reused as is; any other config is wrapped in a new
        /// SankeyState built from its JSON option, or from null when there is none. strictMode is
        /// null when the config is not an IStrictModeOption.
        /// </summary>
        private SankeyConfig _readConfig(PlotConfigOption span) {
            if (span is SankeyConfig) {
                return span as SankeyConfig;
            }
            var strictMode = (span as IStrictModeOption)?._strictMode;
            JsonElement? option = span.option();
            if (option.HasValue) {
                return new SankeyState(span.option(), strictMode);
            }
            return new SankeyState((JsonElement?) null, strictMode);
        }

        /// <summary>
        /// The first text option whose scope is "node" wins, so later duplicates are ignored;
        /// returns null when none matches.
        /// </summary>
        private DataLabelOptions2 _readNodeTextOption(PlotOption2 series)
        {
            foreach (var option in _config.text) {
                if (option.scope == "node") {
                    return option;
                }
            }
            return null;
        }

        private TooltipOption _readNodeTooltipOption(PlotOption2 series)
        {
            foreach (var option in _config.tooltip) {
                if (option.scope == "node") {
                    return option;
                }
            }
            return null;
        }

        /// <summary>
        /// Accepts either of two scope values; the first matching tooltip entry is returned, or
        /// null.
        /// </summary>
        private TooltipOption _readFlowTooltipOption(PlotOption2 series)
        {
            foreach (var option in _config.tooltip) {
                if (option.scope == "flow" || option.scope == TextResources.DecodeText("", 59645)) {
                    return option;
                }
            }
            return null;
        }

        #endregion Internal

        public IOrderComparer<IView> _visualViewOrderComparer { get; private set; }
        public IPaletteColorProvider _nodePaletteColorProvider {
            get => _nodePalette != null ? _nodePalette : _getPaletteColorProvider();
        }
        public IValueColorProvider _nodeValueColorProvider { get; private set; }
        public IPaletteColorProvider _flowPaletteColorProvider { get =>
            _flowPalette != null ? _flowPalette : _getPaletteColorProvider();
        }
        public IValueColorProvider _flowValueColorProvider { get; private set; }
        /// <summary>
        /// Created once and cached, so later calls return the same instance. While the text option
        /// is missing or its scope does not match, every call returns null.
        /// </summary>
        public ISankeyLabelContainer _getNodeLabelDefinition() {
            if (_labelDefinition == null && _nodeTextOption != null && _nodeTextOption.scope == TextResources.DecodeText("", 62883)) {
                _labelDefinition = new SankeyLabelContainer(this, _nodeTextOption);
            }
            return _labelDefinition;
        }
        public IColorIterator _nodeColorIterator() {
            // Prefers the node iterator, then the shared iterator; the result is null only when
            // both are null.
            return _nodeIterator != null ? _nodeIterator : _getColorIterator() != null ? _getColorIterator() : null;
        }
        public IColorIterator _flowColorIterator() {
            return _flowIterator != null ? _flowIterator : _getColorIterator() != null ? _getColorIterator() : null;
        }
        public DataLabelOptions2 _getNodeTextOption() => _nodeTextOption;
        public TooltipOption _getNodeTooltipOption() => _nodeTooltipOption;
        public TooltipOption _getFlowTooltipOption() => _flowTooltipOption;
        public SankeyConfig _getSankeyPlotConfigOption() => _config;

        /// <summary>
        /// Identifies this plot's data model as "sankey".
        /// </summary>
        public override string _getDataModelType() => "sankey";
    }
}
