namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Plugin that builds exponential moving average trendline overlays for stock series.
    /// </summary>
    internal class MarkerPlugin : IOverlayDefinitionFactory, IInterfaceQuery, IPlugin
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

        public MarkerPlugin()
        {
            Name = TextResources.DecodeText("", 62740);
            Type = TextResources.DecodeText("", 62740);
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
            if (definition is ExponentialAverageOption average)
            {
                return new TrendlineOverlayBuilder(owner, average);
            }
            if (definition is ConditionOption option && option.type == TextResources.DecodeText("", 60035))
            {
                bool? strictMode = null;
                if (option is IStrictModeOption strictOption)
                {
                    strictMode = strictOption._strictMode;
                }
                return new TrendlineOverlayBuilder(owner, new WeightedMovingAverageTrendline(definition.option(), strictMode));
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
            if (name == TextResources.DecodeText("", 61670) || name == TextResources.DecodeText("", 58472))
            {
                return this;
            }
            return null;
        }

        /// <summary>
        /// The shared plugin instance.
        /// </summary>
        public static readonly MarkerPlugin _defaultPlugin = new MarkerPlugin();
    }
}
