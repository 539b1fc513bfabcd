/*
 * Plugin that builds multi-functional data label definitions. Callers find it through
 * queryInterface, which returns this instance for two interface names and null for any other, and
 * then call _buildDataLabelDefinition. A definition is built only when the incoming
 * dataLabelOptions and the option resolved from the plugin config both carry the same scope text;
 * every other path returns null.
 */
using System;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class MultiFunctionalDataLabelPlugin : IDataLabelDefinitionBuilder, IInterfaceQuery, IPlugin
    {
        private string nameValue;

        private string typeValue;

        private double priorityValue;

        public MultiFunctionalDataLabelPlugin()
        {
            Name = TextResources.DecodeText("", 58955);
            Type = TextResources.DecodeText("", 63703);
            priority = ChartDataLoader.GetDoubleValue(36);
        }

        public string Name { get { return nameValue; } private set { nameValue = value; } }

        public string Type { get { return typeValue; } private set { typeValue = value; } }

        public double priority { get { return priorityValue; } private set { priorityValue = value; } }

        public IInterfaceQuery queryInterface(string interfaceName)
        {
            if ((interfaceName == TextResources.DecodeText("", 60303)) || (interfaceName == TextResources.DecodeText("", 60277)))
            {
                return this;
            }
            return null;
        }

        public IDataLabelDefinition _buildDataLabelDefinition(IPlotDefinition2 plotDefinition, DataLabelOptions2 dataLabelOptions, IPluginConfig pluginConfig)
        {
            // Options with any other scope are turned away before the config is read.
            if (dataLabelOptions.scope != TextResources.DecodeText("", 59748))
            {
                return null;
            }
            // A null plugin config yields null even when the scope matches.
            if (pluginConfig != null)
            {
                IChartOption arguments = pluginConfig.arguments;
                bool? strictMode = (!(arguments is IStrictModeOption)) ? ((bool?)null) : ((IStrictModeOption)arguments)._strictMode;
                IMultiFunctionalDataLabelOption labelOption;
                if (arguments is IMultiFunctionalDataLabelOption)
                {
                    labelOption = (IMultiFunctionalDataLabelOption)arguments;
                }
                else
                {
                    // Arguments of another type, or none at all, are wrapped in a new
                    // DataLabelOption built from their raw option (null without arguments) and the
                    // strict mode taken from IStrictModeOption.
                    IMultiFunctionalDataLabelOption createdOption = new DataLabelOption((arguments != null) ? arguments.option() : null, strictMode);
                    labelOption = createdOption;
                }
                // The resolved option's scope is tested against the same text as the first check,
                // so a config with a different scope produces no definition.
                if (labelOption.scope == TextResources.DecodeText("", 59748))
                {
                    return new MultiFunctionalDataLabelDefinition(plotDefinition, labelOption);
                }
            }
            return null;
        }
        public static readonly MultiFunctionalDataLabelPlugin defaultPlugin = new MultiFunctionalDataLabelPlugin();
    }
}
