/*
 * Registers the rankflow plot as an advanced plugin and builds its chart definition when asked. A
 * definition is returned only for a category plot without an axis mode. Its config must either be
 * a rankflow option with a rankflow set, or have a non-null "advanced" JSON property. Its first
 * value encoding must be a field encoding, or an aggregated encoding with a category encoding
 * present. Every other case returns null.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    using GrapeCity.ActiveReports.Core.Rendering;
    using GrapeCity.ActiveReports.Core.Rendering.Dom;
    using System.Text.Json;

    internal class RankflowPlugin : IPlotDefinitionFactory, IInterfaceQuery, IPlugin
    {
        /// <summary>
        /// This is the shared instance. All setters are private, so its name, type and priority are
        /// fixed by the constructor.
        /// </summary>
        public static readonly RankflowPlugin _defaultPlugin = new RankflowPlugin();
        string nameValue;
        string typeValue;
        double priorityValue;

        public RankflowPlugin()
        {
            Name = "rankflow";
            priority = ChartDataLoader.GetDoubleValue(40);
            Type = "advanced";
        }

        public IPlotDefinition2 _buildPlotDefinition(IPlotAreaDefinition plotArea, PlotOption2 plotOption, ICoordinateSystemHolder coordinateSystem)
        {
            if (plotOption.type == "category" && plotOption.config.axisMode == default)
            {
                PlotConfigOption config = plotOption.config;
                var isRankflowValue = (config is RankflowOptionValue);
                // A rankflow option whose rankflow is null is rejected, even though it passes the
                // type check.
                if (isRankflowValue && ((RankflowOptionValue)config).rankflow == null)
                {
                    return null;
                }

                // Any other config needs the "advanced" property to be both present and non-null.
                if (!isRankflowValue && !(config.option().HasValue && JsonElementReader.HasNullableProperty(config.option(), "advanced") && JsonElementReader.GetPropertyOrNull(config.option(), "advanced").HasValue))
                {
                    return null;
                }

                // The definition is built before the encoding checks because those checks read its
                // value and category encodings. A definition that fails them is dropped.
                var definition = new RankflowChartDefinition<IPlotAreaDefinition>(plotArea, plotArea._findDataSchema(plotOption.data), plotOption, "flow", new RankflowPlotViewBuilder(), new PlotDataBuilder(), new RankflowLegendPlot(false, false), null);
                var valueDefinitions = definition._getValueDefinitions();
                // With no value encodings the result is null. Example: an aggregated first value
                // without a category encoding also ends in null.
                if (valueDefinitions.Length > 0)
                {
                    var firstValue = ArrayExtensions.Get<IValueEncoding>(valueDefinitions, 0);
                    if (firstValue is IFieldEncodingDefinition)
                    {
                        return definition;
                    }

                    if (firstValue is IAggregatedValueEncoding && definition._getCategoryEncodingDefinition() != null)
                    {
                        return definition;
                    }
                }
            }

            return null;
        }

        public string Name
        {
            get
            {
                return nameValue;
            }

            private set
            {
                nameValue = value;
            }
        }

        public string Type
        {
            get
            {
                return typeValue;
            }

            private set
            {
                typeValue = value;
            }
        }

        public double priority
        {
            get
            {
                return priorityValue;
            }

            private set
            {
                priorityValue = value;
            }
        }

        public IInterfaceQuery queryInterface(string interfaceName)
        {
            // Returns this for "plotDefinitionFactory" and "queryPlotOption" only; any other name
            // gives null.
            return (((interfaceName == "plotDefinitionFactory") || (interfaceName == "queryPlotOption")) ? this : null);
        }
    }
}
