/*
 * Provides the axis builders for radial and polar charts. DefaultRadialAxisDefinitionBuilder
 * builds a RadialAxisDefinition whose orientation depends on the axis type and the plot's swapAxes
 * flag. DefaultRadialAxisViewBuilder reads that orientation to choose between RadialAxisView2 and
 * PolarAxisView. The definition builder carries fixed plugin metadata and a shared static
 * instance, and both builders return null for coordinate systems or parents they do not handle.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    using GrapeCity.DataVisualization.Chart;
    using System;

    internal class DefaultRadialAxisDefinitionBuilder : IAxisDefinitionBuilder, IInterfaceQuery, IPlugin
    {
        public DefaultRadialAxisDefinitionBuilder()
        {
            Name = TextResources.DecodeText("Radial Default Axis", 59386);
            Type = TextResources.DecodeText("Radial", 59790);
            priority = ChartDataLoader.GetDoubleValue(1);
        }
        public IAxisDefinition _buildAxisDefinition(ICoordinateSystemDefinition parent, IPlotDefinition2 coordinateSystem, IAxis2 axis, IPluginConfig plotConfigOption)
        {
            // Coordinate system types other than the two decoded names fall through and return
            // null.
            if (coordinateSystem._getCoordinateSystemType() == TextResources.DecodeText("Radial", 59059)
                || coordinateSystem._getCoordinateSystemType() == TextResources.DecodeText("Polar", 63344))
            {
                // With swapAxes false, an axis of type 0 takes GetIntValue(0) and any other type
                // takes GetIntValue(1). With swapAxes true the two are exchanged, so an axis of
                // type 1 on a swapped plot gets GetIntValue(0).
                var orientation = (Orientation)((false == coordinateSystem._plotConfigOption.swapAxes)
                    ? (axis.type == 0 ? ChartDataLoader.GetIntValue(0) : ChartDataLoader.GetIntValue(1))
                    : (axis.type == 0 ? ChartDataLoader.GetIntValue(1) : ChartDataLoader.GetIntValue(0)));
                var axisDefinition = new RadialAxisDefinition(parent, axis, orientation, null);
                return axisDefinition;
            }
            return null;
        }
        public string Name { get; private set; }
        public string Type { get; private set; }
        public double priority { get; private set; }

        /// <param base="interfaceName">can be the following string: "IDefaultAxisDefinitionBuilder", "ipq"</param>
        public IInterfaceQuery queryInterface(string interfaceName)
        {
            return interfaceName == TextResources.DecodeText("IDefaultAxisDefinitionBuilder", 58500) || interfaceName == TextResources.DecodeText("ipq", 63115) ? this : null;
        }
        /// <summary>
        /// Shared instance built once at type initialization.
        /// </summary>
        public static readonly DefaultRadialAxisDefinitionBuilder _defaultRadialAxisDefinitionBuilder = new DefaultRadialAxisDefinitionBuilder();
    }

    internal class DefaultRadialAxisViewBuilder : IAxisViewBuilder, IInterfaceQuery
    {
        public IAxisView buildAxisView(ICoordinateSystemView parent, IAxisDefinition axisDefinition)
        {
            // Stays at its default until the type check below succeeds and assigns the cast
            // parent.
            var definition = default(ICartesianCoordinateSystem);
            if (parent is ICartesianCoordinateSystem)
            {
                definition = parent as ICartesianCoordinateSystem;
                // An orientation equal to GetIntValue(1) gives a RadialAxisView2, an orientation
                // of 0 gives a PolarAxisView, and any other gives null. The GetIntValue(1) test
                // runs first, so a value matching both tests gets the radial view.
                var axisView = axisDefinition._orientation == (Orientation)ChartDataLoader.GetIntValue(1)
                    ? new RadialAxisView2(definition, axisDefinition) as IAxisView
                    : (axisDefinition._orientation == 0 ? new PolarAxisView(definition, axisDefinition) as IAxisView : null);
                return axisView;
            }
            return null;
        }
        public IInterfaceQuery queryInterface(string interfaceName)
        {
            // Only this one name returns the builder; every other name, including null, gives
            // null.
            return interfaceName == TextResources.DecodeText("IDefaultAxisViewBuilder", 62475) ? this : null;
        }

    }

}
