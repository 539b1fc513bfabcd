/*
 * Plugin that builds a MirrorCartesianXyDefinition only for a "MirrorCartesianXy" request on plots
 * that swap axes and have single-level categories. In every other case it returns null.
 */
using System;
using System.Linq;
using GrapeCity.DataVisualization.Options;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    using _nameLayoutPolicyBase = ICoordinateSystemDefinitionBuilder;
    using _interactionPlugin = IInterfaceQuery;
    using _other_interactionPlugin = IPlugin;
    internal class MirrorCartesianXyPlugin : _nameLayoutPolicyBase,_interactionPlugin,_other_interactionPlugin
    {
        public MirrorCartesianXyPlugin()
        {
            this.Name = "MirrorCartesianXyPlugin";
        }

        public ICoordinateSystemDefinition _buildCoordinateSystemDefinition(IPlotAreaDefinition model, string definition, HAlign? defaultHAlign, VAlign? defaultVAlign)
        {
            // A definition is built only when at least one plot option swaps axes and no plot's
            // category field splits on "\n" into more than one part.
            if (definition == "MirrorCartesianXy"&& (
                model._plotOptions.Any(v => v.config.swapAxes) 
                && !model._plotOptions.Any(v => StringExtensions.split(v.encodings.category.field, "\n").Count > 1)))
                return new MirrorCartesianXyDefinition(model, defaultHAlign, defaultVAlign);
            return null;
        }

        /// <summary>
        /// 插件名称
        /// </summary>
        public string Name { get; private set; }
        /// <summary>
        /// Type and priority are never assigned in this class, so they stay at null and 0.
        /// </summary>
        public string Type { get; private set; }

        public double priority { get; private set; }

        public _interactionPlugin queryInterface(string name)
        {
            // The plugin answers these two interface names with itself and every other name with
            // null.
            if (name == "host"|| name== "bkh")
                return this;
            return null;
        }

        /// <summary>
        /// A shared instance that callers can use instead of creating a new plugin.
        /// </summary>
        public static readonly MirrorCartesianXyPlugin defaultPlugin = new MirrorCartesianXyPlugin();
    }
}
