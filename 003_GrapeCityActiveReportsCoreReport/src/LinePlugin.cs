namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Plugin that builds polynomial trendline overlays for stock series.
    /// </summary>
    internal class LinePlugin : IOverlayDefinitionFactory, IInterfaceQuery, IPlugin
    {
        /// <summary>
        /// Gets or sets name.
        /// </summary>
        public string Name { get; private set; }
        /// <summary>
        /// Gets or sets type.
        /// </summary>
        public string Type { get; private set; }
        /// <summary>
        /// Gets or sets priority.
        /// </summary>
        public double priority { get; private set; }

        public LinePlugin()
        {
            Name = TextResources.DecodeText("宪", 60117);
            Type = TextResources.DecodeText("", 60117);
            priority = ChartDataLoader.GetDoubleValue(1);
        }

        /// <summary>
        /// Builds the overlay definition for the given owner and option.
        /// </summary>
        /// <param name="owner"></param>
        /// <param name="definition"></param>
        /// <param name="environment"></param>
        /// <returns></returns>
        public IOverlayDefinition _buildOverlayDefinition(IPlotDefinition2 owner, IChartOption definition, IPluginConfig environment)
        {
            if (!(owner is IOhlcSeriesDefinition) && !(owner is IHiLoSeriesDefinition))
            {
                return null;
            }
            if (definition is ICartesianOverlay overlay)
            {
                return new TrendlineOverlayBuilder(owner, overlay);
            }
            if (definition is ConditionOption option && option.type == TextResources.DecodeText("", 58364))
            {
                bool? strictMode = null;
                if (option is IStrictModeOption strictOption)
                {
                    strictMode = strictOption._strictMode;
                }
                return new TrendlineOverlayBuilder(owner, new PolynomialTrendline(definition.option(), strictMode));
            }
            return null;
        }

        /// <summary>
        /// Returns this plugin when it supports the requested interface.
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public IInterfaceQuery queryInterface(string name)
        {
            if (name == TextResources.DecodeText("\u597b", 61093) || name == TextResources.DecodeText("\u597c", 62342))
            {
                return this;
            }
            return null;
        }

        /// <summary>
        /// The shared plugin instance.
        /// </summary>
        public static readonly LinePlugin _defaultPlugin = new LinePlugin();
    }
}
