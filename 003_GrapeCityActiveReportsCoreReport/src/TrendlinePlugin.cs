/*
 * Registers trendlines as a chart plugin whose factory method turns an option into a
 * TrendlineOverlayBuilder, but only for OHLC or high-low series definitions. Name and type come
 * from the same resource string and the priority from a loaded constant. All three are set once in
 * the constructor and cannot be changed from outside afterward, and a shared default instance is
 * kept in a static field.
 */
using System;
using GrapeCity.ActiveReports;
using GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends;
using GrapeCity.DataVisualization.Chart.Base;
using GrapeCity.DataVisualization.Base;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class TrendlinePlugin : IOverlayDefinitionFactory, IInterfaceQuery, IPlugin
    {
        private string pluginName;
        private string pluginType;
        private double pluginPriority;
        public TrendlinePlugin()
        {
            Name = TextResources.DecodeText("", 62946);
            priority = ChartDataLoader.GetDoubleValue(1);
            Type = TextResources.DecodeText("", 62946);
        }

        public IOverlayDefinition _buildOverlayDefinition(IPlotDefinition2 plotDefinition, IChartOption option, IPluginConfig config)
        {
            // Any other kind of plot definition gets no overlay definition.
            if (!(plotDefinition is IOhlcSeriesDefinition))
            {
                if (!(plotDefinition is IHiLoSeriesDefinition))
                {
                    return null;
                }
            }

            // A moving trendline option goes straight to the builder. A condition option is used
            // only when its type equals a given resource name. It is then rebuilt as a
            // CartesianTrendlineDefinition from its raw option, carrying strict mode when the
            // option supports it and null otherwise.
            if (option is IMovingTrendline)
            {
                IMovingTrendline movingTrendline = option as IMovingTrendline;
                return new TrendlineOverlayBuilder(plotDefinition, movingTrendline);
            }

            if (option is ConditionOption)
            {
                ConditionOption overlayOption = option as ConditionOption;
                if (overlayOption.type == TextResources.DecodeText("", 61713))
                {
                    return new TrendlineOverlayBuilder(plotDefinition, new CartesianTrendlineDefinition(option.option(), overlayOption is IStrictModeOption ? ((IStrictModeOption)overlayOption)._strictMode : default(bool?)));
                }
            }

            return null;
        }

        public string Name
        {
            get
            {
                return pluginName;
            }

            private set
            {
                pluginName = value;
            }
        }

        public string Type
        {
            get
            {
                return pluginType;
            }

            private set
            {
                pluginType = value;
            }
        }

        public double priority
        {
            get
            {
                return pluginPriority;
            }

            private set
            {
                pluginPriority = value;
            }
        }

        public IInterfaceQuery queryInterface(string name)
        {
            // Two interface names are answered with this plugin and any other with null.
            if (name == TextResources.DecodeText("", 63391) || name == TextResources.DecodeText("", 60213))
            {
                return this;
            }

            return null;
        }

        public static readonly TrendlinePlugin _defaultPlugin = new TrendlinePlugin();
    }
}
