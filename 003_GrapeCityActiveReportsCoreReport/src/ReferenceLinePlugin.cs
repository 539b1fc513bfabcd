namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Plugin that builds reference line overlays for stock series.
    /// </summary>
    internal class ReferenceLinePlugin : IOverlayDefinitionFactory, IInterfaceQuery, IPlugin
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

        public ReferenceLinePlugin()
        {
            Name = TextResources.DecodeText("挌", 63016);
            Type = TextResources.DecodeText("", 63016);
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
            if (definition is ReferenceLineOption referenceLine)
            {
                return new ReferenceLineViewFactory(owner, referenceLine);
            }
            if (definition is ConditionOption option && option.type == TextResources.DecodeText("", 60245))
            {
                bool? strictMode = null;
                if (option is IStrictModeOption strictOption)
                {
                    strictMode = strictOption._strictMode;
                }
                return new ReferenceLineViewFactory(owner, new ReferenceLineOptions(definition.option(), strictMode));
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
            if (name == TextResources.DecodeText("欏", 60145) || name == TextResources.DecodeText("引", 60667))
            {
                return this;
            }
            return null;
        }

        /// <summary>
        /// The shared plugin instance.
        /// </summary>
        public static readonly ReferenceLinePlugin _defaultPlugin = new ReferenceLinePlugin();
    }
}
