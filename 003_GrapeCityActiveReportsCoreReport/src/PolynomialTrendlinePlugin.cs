/*
 * Supplies polynomial trendline overlays for area, line, bar and pie plots, and is found by the
 * host through queryInterface. _buildOverlayDefinition wraps any ICartesianOverlay option directly
 * in a TrendlineOverlay. A ConditionOption carrying the matching encoded type string is converted
 * into a PolynomialTrendline first. Unsupported plots and unmatched options give null, and a ready
 * instance sits in _defaultPlugin.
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
    internal class PolynomialTrendlinePlugin : IOverlayDefinitionFactory, IInterfaceQuery, IPlugin
    {
        public PolynomialTrendlinePlugin()
        {
            // Name and Type share one encoded string, and priority is read from
            // ChartDataLoader.GetDoubleValue(0).
            Name = TextResources.DecodeText("媶捚拞搄敆拞搄歾搄", 61856);
            priority = ChartDataLoader.GetDoubleValue(0);
            Type = TextResources.DecodeText("媶捚拞搄敆拞搄歾搄", 61856);
        }

        /// <summary>
        /// prd plays no part in the decision; only the plot model and the option's runtime type
        /// matter.
        /// </summary>
        public IOverlayDefinition _buildOverlayDefinition(IPlotDefinition2 pc, IChartOption option, IPluginConfig prd)
        {
            if (!((pc is IAreaChartModel) || (pc is ILineChartModel) || (pc is IBarChartModel) || (pc is IPieChartModel)))
            {
                return null;
            }
            // Any option implementing ICartesianOverlay is accepted here before the
            // ConditionOption branch is reached.
            if (option is ICartesianOverlay)
            {
                return new TrendlineOverlay(pc, (ICartesianOverlay)option);
            }
            // The new PolynomialTrendline receives option.option() and the strict-mode value,
            // which is null when the option lacks IStrictModeOption.
            if (option is ConditionOption && ((ConditionOption)option).type == TextResources.DecodeText("嵦椶劸攤犥括憷攤呣拞搄敆拞搄歾搄", 57528))
            {
                return new TrendlineOverlay(pc, new PolynomialTrendline(option.option(),
                                               !(option is IStrictModeOption) ? null :
                                               ((IStrictModeOption)option)._strictMode));

            }
            return null;
        }

        public string Name { get; private set; }
        public string Type { get; private set; }
        public double priority { get; private set; }

        /// <summary>
        /// Two encoded names are answered with this object, and every other request yields null.
        /// </summary>
        public IInterfaceQuery queryInterface(string type)
        {
            if (type == TextResources.DecodeText("媶捚拞搄敆拞搄歾搄", 61364) || type == TextResources.DecodeText("媶捚拞搄敆拞搄歾搄", 57499))
            {
                return this;
            }
            return null;
        }

        /// <summary>
        /// Shared instance built at type initialisation; its state never changes afterwards since
        /// all setters are private.
        /// </summary>
        public static readonly PolynomialTrendlinePlugin _defaultPlugin = new PolynomialTrendlinePlugin();
    }
}
