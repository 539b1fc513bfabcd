namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Plugin that builds moving average trendline overlays for stock series.
    /// </summary>
    internal class BandPlugin : IOverlayDefinitionFactory, IInterfaceQuery, IPlugin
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

        public BandPlugin()
        {
            Name = TextResources.DecodeText("Ħ", 61471);
            Type = TextResources.DecodeText("", 61471);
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
            if (definition is IBandOverlayOption band)
            {
                return new TrendlineOverlayBuilder(owner, band);
            }
            if (definition is ConditionOption option && option.type == TextResources.DecodeText("", 60770))
            {
                bool? strictMode = null;
                if (option is IStrictModeOption strictOption)
                {
                    strictMode = strictOption._strictMode;
                }
                return new TrendlineOverlayBuilder(owner, new MovingAverageTrendline(definition.option(), strictMode));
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
            if (name == TextResources.DecodeText("", 58631) || name == TextResources.DecodeText("", 62391))
            {
                return this;
            }
            return null;
        }

        /// <summary>
        /// The shared plugin instance.
        /// </summary>
        public static readonly BandPlugin _defaultPlugin = new BandPlugin();
    }
}
