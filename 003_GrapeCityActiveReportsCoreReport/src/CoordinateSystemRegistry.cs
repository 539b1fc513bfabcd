/*
 * Keeps one shared registry of builders for coordinate-system definitions and asks those builders
 * in turn to build a definition for a plot area. The shared instance is created lazily on the
 * first call, with an empty builder list and a localized name. _coordinateSystemDefinition walks
 * the builders that Resolve returns for the given configs and returns the first non-null
 * definition. If no builder produces one, it throws a ChartTypeException that carries the
 * requested name.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class CoordinateSystemRegistry :
        PluginRegistryBase<ICoordinateSystemDefinitionBuilder>
    {
        private static CoordinateSystemRegistry defaultInstance;

        public const string _pluginType = "CoordinateSystem";

        /// <summary>
        /// Synchronized on a static method locks on the type, so concurrent first calls still
        /// create a single instance.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static CoordinateSystemRegistry _defaultBuildInCoordinateSystemBuilders()
        {
            if (defaultInstance == null)
            {
                defaultInstance = new CoordinateSystemRegistry(new List<ICoordinateSystemDefinitionBuilder>(), EnumUtils.ToLocalizableString(
                    Components.Strings.BuildInCoordinateSystemDefinitionBuilders,
                    typeof(Components.Strings))
                    );
            }

            return defaultInstance;
        }

        public CoordinateSystemRegistry(List<ICoordinateSystemDefinitionBuilder> items, string name) : base(items, name)
        {
        }

        protected override ICoordinateSystemDefinitionBuilder CreateItem(IPlugin plugin)
        {
            // A plugin that is not a builder gives null instead of an exception.
            if (!(plugin is ICoordinateSystemDefinitionBuilder))
            {
                return null;
            }

            return plugin as ICoordinateSystemDefinitionBuilder;
        }

        public ICoordinateSystemDefinition _coordinateSystemDefinition(IPlotAreaDefinition plotArea, string name, System.Nullable<HAlign> hAlign, System.Nullable<VAlign> vAlign, List<IPluginConfig> configs, PluginCollection invalidKeys = null)
        {
            // The order Resolve returns decides which builder wins when more than one could build
            // the requested name.
            foreach (var cu in Resolve(configs, invalidKeys))
            {
                var node = cu.item._buildCoordinateSystemDefinition(plotArea, name, hAlign, vAlign);
                if (node != null)
                {
                    return node;
                }
            }

            // Reached when no resolved builder returns a definition, including when none is
            // resolved at all.
            throw new ChartTypeException(ErrorCode.ERR_UnknownCoordinateSystemType, new object[] { name });
        }
    }
}
