/*
 * Produces power trendline overlays for area, line, bar and pie plots, behind the same plugin
 * interfaces that let a host query and call it. An AverageOption is passed straight to a
 * TrendlineOverlay. A ConditionOption whose type equals a specific encoded string is converted
 * into a PowerTrendline first. Every other combination gives null, and _defaultPlugin holds one
 * prebuilt instance.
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
    internal class PowerTrendlinePlugin : IOverlayDefinitionFactory, IInterfaceQuery, IPlugin
    {
        public PowerTrendlinePlugin()
        {
            // The same encoded string serves as both Name and Type, and priority is taken from
            // ChartDataLoader.GetDoubleValue(0).
            Name = TextResources.DecodeText("庲崶搃氏拞搄敆拞搄歾搄", 59472);
            priority = ChartDataLoader.GetDoubleValue(0);
            Type = TextResources.DecodeText("庲崶搃氏拞搄敆拞搄歾搄", 59472);
        }

        /// <summary>
        /// prd is ignored; the outcome is chosen from the plot model interface and the option's
        /// concrete type alone.
        /// </summary>
        public IOverlayDefinition _buildOverlayDefinition(IPlotDefinition2 pc, IChartOption option, IPluginConfig prd)
        {
            if (!((pc is IAreaChartModel) || (pc is ILineChartModel) || (pc is IBarChartModel) || (pc is IPieChartModel)))
            {
                return null;
            }
            // AverageOption is tested first, so an option that is also a ConditionOption never
            // reaches the next branch.
            if (option is AverageOption)
            {
                return new TrendlineOverlay(pc, (AverageOption)option);
            }
            // The PowerTrendline gets option.option() and the strict-mode setting, or null if the
            // option does not implement IStrictModeOption.
            if (option is ConditionOption && ((ConditionOption)option).type == TextResources.DecodeText("呲棶劸攤犥括憷攤呣拞搄敆拞搄歾搄", 62448))
            {
                return new TrendlineOverlay(pc, new PowerTrendline(option.option(),
                                               !(option is IStrictModeOption) ? null :
                                               ((IStrictModeOption)option)._strictMode));

            }
            return null;
        }

        public string Name { get; private set; }
        public string Type { get; private set; }
        public double priority { get; private set; }

        /// <summary>
        /// Matches either of two encoded interface names and returns this, otherwise null.
        /// </summary>
        public IInterfaceQuery queryInterface(string type)
        {
            if (type == TextResources.DecodeText("庲捚拞搄敆拞搄歾搄", 61839) || type == TextResources.DecodeText("庲捚拞搄敆拞搄歾搄", 60791))
            {
                return this;
            }
            return null;
        }

        /// <summary>
        /// Single instance made at type initialisation and left unchanged, because the property
        /// setters are private.
        /// </summary>
        public static readonly PowerTrendlinePlugin _defaultPlugin = new PowerTrendlinePlugin();
    }
}
