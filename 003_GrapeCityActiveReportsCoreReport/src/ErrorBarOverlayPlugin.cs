/*
 * Creates error bar overlay definitions for area, line, bar and pie chart models; any other model
 * gets null. An IErrorBarConfig option is wrapped directly. A ConditionOption whose type check
 * passes has its option() wrapped in a new ErrorBar, and any other ConditionOption gives null. The
 * shared _defaultPlugin instance also answers interface queries with itself.
 */
using System;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class ErrorBarOverlayPlugin : IOverlayDefinitionFactory, IInterfaceQuery, IPlugin
    {
        /// <summary>
        /// A single shared instance, created once and reused.
        /// </summary>
        static public readonly ErrorBarOverlayPlugin _defaultPlugin = new ErrorBarOverlayPlugin();
        public string Name { get; private set; }
        public string Type { get; private set; }
        public double priority { get; private set; }
        public ErrorBarOverlayPlugin()
        {
            Name = "";
            Type = "";
            priority = 0;
        }
        public IOverlayDefinition _buildOverlayDefinition(IPlotDefinition2 overlay, IChartOption data, IPluginConfig inputs)
        {
            if ((overlay is IAreaChartModel) || (overlay is ILineChartModel) || (overlay is IBarChartModel) || (overlay is IPieChartModel))
            {
                if ((data is IErrorBarConfig))
                {
                    var errorBarOption = (IErrorBarConfig)data;
                    return new ErrorBarOverlay(overlay, errorBarOption);
                }
                if ((data is ConditionOption))
                {
                    var trendLineOption = (ConditionOption)data;
                    if (trendLineOption.type == "")
                    {
                        // The strict mode value comes from the option only when it implements
                        // IStrictModeOption; otherwise it stays null.
                        System.Nullable<bool> strictMode;
                        if ((trendLineOption is IStrictModeOption))
                        {
                            var strictModeFinder = (IStrictModeOption)trendLineOption;
                            strictMode = strictModeFinder._strictMode;
                        }
                        else
                        {
                            strictMode = default(bool?);
                        }
                        return new ErrorBarOverlay(overlay, new ErrorBar(data.option(), strictMode));
                    }
                    else
                    {
                        return null;
                    }
                }
            }
            return null;
        }
        public IInterfaceQuery queryInterface(string interfaceName)
        {
            // A matching name returns this plugin, and any other name returns null.
            if (interfaceName == "" || interfaceName == "")
            {
                return this;
            }
            return null;
        }
    }
}
