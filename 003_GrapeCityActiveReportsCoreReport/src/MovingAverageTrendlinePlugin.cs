/*
 * Builds trendline overlay definitions for area, line, bar and pie plots, and acts as a plugin
 * that a host finds through queryInterface and then asks for overlays through
 * _buildOverlayDefinition. An ExponentialAverageOption is wrapped directly in a TrendlineOverlay.
 * A ConditionOption whose type string matches an encoded name is first turned into a
 * WeightedMovingAverageTrendline. Any other plot or option gives null, and one shared instance is
 * kept in _defaultPlugin.
 */
using GrapeCity.ActiveReports.Core.Rendering.Chart.Layout;
using GrapeCity.ActiveReports.Core.ReportItems.Chart.Dom.Layout;
using GrapeCity.ActiveReports.Core.ReportItems.ColorTheme;
using GrapeCity.ActiveReports.Core.ReportItems.Layout;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Chart.Style.Options;
using System;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class MovingAverageTrendlinePlugin : IOverlayDefinitionFactory, IInterfaceQuery, IPlugin
    {
        /// <summary>
        /// Name and Type are set from the same encoded text, so the plugin reports one identifier
        /// for both, while priority comes from ChartDataLoader.GetDoubleValue(0).
        /// </summary>
        public MovingAverageTrendlinePlugin()
        {
            Name = TextResources.DecodeText("媆敤敲攤拞搄敆拞搄歾搄", 60790);
            priority = ChartDataLoader.GetDoubleValue(0);
            Type = TextResources.DecodeText("媆敤敲攤拞搄敆拞搄歾搄", 60790);
        }

        /// <summary>
        /// The prd argument is never read, so the result depends only on the runtime types of pc
        /// and option.
        /// </summary>
        public IOverlayDefinition _buildOverlayDefinition(IPlotDefinition2 pc, IChartOption option, IPluginConfig prd)
        {
            // Plots that implement none of the four chart-model interfaces get no trendline,
            // whatever the option.
            if (!((pc is IAreaChartModel) || (pc is ILineChartModel) || (pc is IBarChartModel) || (pc is IPieChartModel)))
            {
                return null;
            }
            // This check runs before the ConditionOption test, so an option that matches both is
            // wrapped as it is.
            if (option is ExponentialAverageOption)
            {
                return new TrendlineOverlay(pc, (ExponentialAverageOption)option);
            }
            // The trendline gets the option's raw option() value plus its strict-mode setting, or
            // null when the option does not implement IStrictModeOption.
            if (option is ConditionOption && ((ConditionOption)option).type == TextResources.DecodeText("媆敤敲犥括憷攤呣拞搄敆拞搄歾搄", 59818))
            {
                return new TrendlineOverlay(pc, new WeightedMovingAverageTrendline(option.option(),
                                               !(option is IStrictModeOption) ? null :
                                               ((IStrictModeOption)option)._strictMode));

            }
            return null;
        }

        public string Name { get; private set; }
        public string Type { get; private set; }
        public double priority { get; private set; }

        /// <summary>
        /// Returns this instance for either of two encoded interface names and null for any other
        /// name, so callers can test support without casting.
        /// </summary>
        public IInterfaceQuery queryInterface(string type)
        {
            if (type == TextResources.DecodeText("媆捚拞搄敆拞搄歾搄", 62597) || type == TextResources.DecodeText("媆捚拞搄敆拞搄歾搄", 62254))
            {
                return this;
            }
            return null;
        }

        /// <summary>
        /// Created once when the type is initialised, and its properties stay fixed because every
        /// setter is private and only the constructor assigns them.
        /// </summary>
        public static readonly MovingAverageTrendlinePlugin _defaultPlugin = new MovingAverageTrendlinePlugin();
    }
}
