/*
 * Produces the styles for a Sankey node in its normal, hover, selected and unselected states. The
 * normal style starts from a fixed base and takes the node's palette color as its fill. It then
 * applies the Sankey node config style and, last, the node's own internal style. Each state style
 * starts from an all-null style and applies option layers from the broadest to the most specific,
 * ending with the node config when one is set.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class SankeyNodeStyleBuilder : INodeStyleBuilder
    {
        private INodeColorBuilder nodeColorBuilder;
        
        /// <summary>
        /// A null color builder is replaced by a new SankeyNodeColorBuilder, so the property is
        /// never null after construction.
        /// </summary>
        public SankeyNodeStyleBuilder(INodeColorBuilder colorBuilder = null)
        {
            this._nodeColorBuilder = colorBuilder == null ? new SankeyNodeColorBuilder() : colorBuilder;
        }
        
        public INodeColorBuilder _nodeColorBuilder
        {
            get
            {
                return this.nodeColorBuilder;
            }
            
            private set
            {
                this.nodeColorBuilder = value;
            }
        }
        
        /// <summary>
        /// The palette fill is set before the config layers, so a fill in the node config or in the
        /// internal style is applied over it.
        /// </summary>
        public IStyle2 _buildNodeStyle(ISankeyNodeView nodeView)
        {
            var style = this.CreateBaseStyle();
            var paletteColor = nodeView._paletteColor;
            this.ApplyPaletteColor(style, paletteColor);
            this.ApplyNodeStyle(style, nodeView);
            return style;
        }
        
        /// <summary>
        /// Unlike the selected and unselected styles, hover has no _getDvConfigOption layer. Only
        /// the plot's hoverStyle and then the node config's hoverStyle are applied.
        /// </summary>
        public IStyle2 _buildNodeHoverStyle(ISankeyNodeView nodeView)
        {
            double? empty = null;
            var style = StyleBuilder._buildStyle(empty, null, empty, null, empty, null, null);
            ChartOptionConverter._applyDataPointStyleOption(style, nodeView._getSankeyPlotView()._getDefinition()._plotConfigOption.hoverStyle);
            SankeyNodeConfig nodeConfig = nodeView._getSankeyPlotView()._getSankeyPlotDefinition()._getSankeyPlotConfigOption().node;
            if (nodeConfig != null)
            {
                ChartOptionConverter._applyDataPointStyleOption(style, nodeConfig.hoverStyle);
            }
            return style;
        }
        
        /// <summary>
        /// Layers are applied from _getDvConfigOption, then from the plot config, then from the
        /// node config when present, so the node-level selectedStyle is applied last.
        /// </summary>
        public IStyle2 _buildNodeSelectedStyle(ISankeyNodeView nodeView)
        {
            double? empty = null;
            var style = StyleBuilder._buildStyle(empty, null, empty, null, empty, null, null);
            ChartOptionConverter._applyDataPointStyleOption(style, nodeView._getSankeyPlotView()._getDefinition()._getDvConfigOption().selectedStyle);
            ChartOptionConverter._applyDataPointStyleOption(style, nodeView._getSankeyPlotView()._getDefinition()._plotConfigOption.selectedStyle);
            SankeyNodeConfig nodeConfig = nodeView._getSankeyPlotView()._getSankeyPlotDefinition()._getSankeyPlotConfigOption().node;
            if (nodeConfig != null)
            {
                ChartOptionConverter._applyDataPointStyleOption(style, nodeConfig.selectedStyle);
            }
            return style;
        }
        
        /// <summary>
        /// Uses the same three-layer order as the selected style, reading unselectedStyle from each
        /// source.
        /// </summary>
        public IStyle2 _buildNodeUnselectedStyle(ISankeyNodeView nodeView)
        {
            double? empty = null;
            var style = StyleBuilder._buildStyle(empty, null, empty, null, empty, null, null);
            ChartOptionConverter._applyDataPointStyleOption(style, nodeView._getSankeyPlotView()._getDefinition()._getDvConfigOption().unselectedStyle);
            ChartOptionConverter._applyDataPointStyleOption(style, nodeView._getSankeyPlotView()._getDefinition()._plotConfigOption.unselectedStyle);
            SankeyNodeConfig nodeConfig = nodeView._getSankeyPlotView()._getSankeyPlotDefinition()._getSankeyPlotConfigOption().node;
            if (nodeConfig != null)
            {
                ChartOptionConverter._applyDataPointStyleOption(style, nodeConfig.unselectedStyle);
            }
            return style;
        }
        
        private IStyle2 CreateBaseStyle()
        {
            return StyleBuilder._buildStyle(1d, null, 1d, "", 1d, "", null);
        }
        
        private void ApplyPaletteColor(IStyle2 style, IColor color)
        {
            style.Fill = color;
        }
        
        /// <summary>
        /// A missing node config is skipped, but the node's internal style is always applied, and
        /// it comes last.
        /// </summary>
        private void ApplyNodeStyle(IStyle2 style, ISankeyNodeView nodeView)
        {
            var nodeConfig = nodeView._getSankeyPlotView()._getSankeyPlotDefinition()._getSankeyPlotConfigOption().node;
            if (nodeConfig != null)
            {
                ChartOptionConverter._applyDataPointStyleOption(style, nodeConfig.style);
            }
            ChartOptionConverter._applyDataPointStyleOption(style, nodeView._internalStyle());
        }
    }
}
