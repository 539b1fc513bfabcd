/*
 * Builds axis definitions that carry tick and label intervals, acting as a plugin that turns a
 * plot axis into a TickIntervalPolicy. It does so only when the plot's coordinate system type
 * matches one of two accepted values. The axis orientation comes from the axis kind and the plot's
 * swapAxes flag. The interval settings come from the plugin config arguments, which are either
 * used directly or wrapped in a new AxisInterval.
 */
using GrapeCity.DataVisualization.Chart;
using AxisType = GrapeCity.DataVisualization.Options.AxisType;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class AxisIntervalDefinitionBuilder : IAxisDefinitionBuilder, IInterfaceQuery, IPlugin
    {
        public string Name { get; private set; } = "axis.category.builder";
        public string Type { get; private set; } = TextResources.DecodeText("", 61074);
        public double priority { get; private set; } = ChartDataLoader.GetDoubleValue(16);
        /// <summary>
        /// Returns this instance for either of two accepted interface type strings and null for any
        /// other, so callers find the plugin's roles through this query.
        /// </summary>
        public IInterfaceQuery queryInterface(string queryInterfaceType)
        {
            if (queryInterfaceType == TextResources.DecodeText("", 62259) || queryInterfaceType == TextResources.DecodeText("", 59270))
                return this;
            return null;
        }
        public IAxisDefinition _buildAxisDefinition(ICoordinateSystemDefinition coordinateSystem, IPlotDefinition2 plot, IAxis2 axis, IPluginConfig config)
        {
            // Any other coordinate system type yields null, so callers must allow for no
            // definition being built.
            string type = plot._getCoordinateSystemType();
            if (type != TextResources.DecodeText("", 60402) && type != TextResources.DecodeText("", 58616))
                return null;
            // X axes are horizontal and all other axes vertical, with the two swapped when
            // swapAxes is set; for example, a Y axis on a swapped plot becomes horizontal.
            var orientation = axis.type == AxisType.X ? (plot._plotConfigOption.swapAxes ? Orientation.Vertical : Orientation.Horizontal) : (plot._plotConfigOption.swapAxes ? Orientation.Horizontal : Orientation.Vertical);
            var options = config?.arguments;
            var strictMode = (options as IStrictModeOption)?._strictMode;
            var intervals = options as IAxisIntervals;
            // When the arguments do not already implement IAxisIntervals, a new AxisInterval is
            // built from their option() and strict mode; with a null config, both are passed as
            // null.
            intervals = intervals ?? new AxisInterval(options?.option(), strictMode);
            return new TickIntervalPolicy(coordinateSystem, axis, orientation, intervals);
        }
        public static readonly AxisIntervalDefinitionBuilder defaultPlugin = new AxisIntervalDefinitionBuilder();
    }
}
