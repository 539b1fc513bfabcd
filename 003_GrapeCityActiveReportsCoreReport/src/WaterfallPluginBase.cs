/*
 * Builds the connector-line overlay for waterfall plots and answers queryInterface for one encoded
 * interface name. _buildWaterfallOverlayDefinition gives an overlay only when the plot is an
 * IWaterfallPlotDefinition whose bar.waterfall settings turn connectorLines on. It uses
 * CreateConnectorOption to copy those settings into a fresh ConnectorOption.
 */
using GrapeCity.ActiveReports.Core.ReportItems.Chart.Dom.Layout;
using GrapeCity.ActiveReports.Core.ReportItems.ColorTheme;
using GrapeCity.ActiveReports.Core.ReportItems.Layout;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Chart.Style.Options;
using System.Text.Json;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class WaterfallPluginBase : IWaterfallOverlayBuilder, IInterfaceQuery
    {
        /// <summary>
        /// Virtual so a subclass can replace the rule, and it returns null both for non-waterfall
        /// plots and when connectorLines is false.
        /// </summary>
        public virtual IOverlayDefinition _buildWaterfallOverlayDefinition(IPlotDefinition2 pc)
        {
            if (pc is IWaterfallPlotDefinition) { if (pc._plotConfigOption.bar.waterfall.connectorLines) { var overlay = CreateConnectorOption(pc._plotConfigOption.bar.waterfall); return new WaterfallConnectLineOverlayDefinition(pc, overlay); } }
            return null;
        }
        /// <summary>
        /// Answers with this object only for one encoded name and with null for every other name.
        /// </summary>
        public virtual IInterfaceQuery queryInterface(string type)
        {
            if (type == TextResources.DecodeText("谱捚拞搄敆拞搄歾搄", 62276))
            {
                return this;
            }
            return null;
        }
        /// <summary>
        /// The option is built with no JSON source, takes its display value from
        /// ChartDataLoader.GetIntValue(0) cast to OverlayDisplay, and carries strict mode over only
        /// when the settings implement IStrictModeOption.
        /// </summary>
        protected IConnectorOption CreateConnectorOption(IConnectorSettings options)
        {
            return new ConnectorOption(default(JsonElement?),
                                       !(options is IStrictModeOption) ? null :
                                       ((IStrictModeOption)options)._strictMode)
            {
                display = (GrapeCity.DataVisualization.Options.OverlayDisplay)ChartDataLoader.GetIntValue(0),
                connectorLineStyle = options.connectorLineStyle
            };
        }
    }
}
