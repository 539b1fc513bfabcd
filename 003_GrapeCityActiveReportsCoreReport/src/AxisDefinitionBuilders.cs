/*
 * Keeps a registry of axis definition builder plugins under the plugin type "Axis" and asks them
 * in turn for an axis definition. A shared instance is created lazily with an empty list.
 * CreateItem keeps only plugins that implement the builder interface. _axisDefinition walks the
 * builders that Resolve picks for the given configs and the plot's plugin collection.
 */
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Chart.I;
using System.Runtime.CompilerServices;
using GrapeCity.DataVisualization.Basic;
using System.Collections.Generic;
using GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    class AxisDefinitionBuilders : PluginRegistryBase<IAxisDefinitionBuilder>
    {
        private static AxisDefinitionBuilders _defaultInstance;
        public const string _pluginType = "Axis";

        /// <summary>
        /// Synchronized runs the null check and the creation under one lock, so concurrent first
        /// callers all get the same instance.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static AxisDefinitionBuilders _defaultBuildInAxisDefinitionBuilders()
        {
            if (_defaultInstance == null)
                _defaultInstance = new AxisDefinitionBuilders(new List<IAxisDefinitionBuilder>(), _pluginType);
            return _defaultInstance;
        }

        public AxisDefinitionBuilders(List<IAxisDefinitionBuilder> items, string pluginType) : base(items, pluginType)
        {
        }

        protected override IAxisDefinitionBuilder CreateItem(IPlugin plugin)
        {
            // Plugins of any other type map to null instead of failing a cast.
            if (plugin is IAxisDefinitionBuilder)
                return plugin as IAxisDefinitionBuilder;
            return null;
        }

        public IAxisDefinition _axisDefinition(ICoordinateSystemDefinition coordinateSystem, IPlotDefinition2 plotDefinition, IAxis2 axisOption, List<IPluginConfig> pluginConfigs)
        {
            // Order matters: the first builder that returns a non-null definition wins and later
            // builders are not called. A null result means no builder produced a definition.
            foreach (var _option in Resolve(pluginConfigs, plotDefinition._pluginCollection))
            {
                var _retValue = _option.item._buildAxisDefinition(coordinateSystem, plotDefinition, axisOption, _option.option);
                if (_retValue != null)
                {
                    return _retValue;
                }
            }
            return null;
        }
    }
}
