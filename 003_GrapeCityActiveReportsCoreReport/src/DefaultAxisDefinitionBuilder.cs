/*
 * Supplies the default axis builders for rectangular charts. DefaultAxisDefinitionBuilder turns an
 * axis of a matching coordinate system into a CartesianAxisDefinition. DefaultAxisViewBuilder then
 * turns such a definition into a CartesianAxisView placed in a host view. The definition builder
 * also carries plugin metadata (name, type, priority), set once in its constructor, and exposes a
 * shared static instance. Each builder returns null for input it does not handle.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    using GrapeCity.DataVisualization.Chart;
    using System;

    /// <defaultaxisdefinitionbuilder>
    /// 默认轴定义构建类型。
    /// </defaultaxisdefinitionbuilder>
    internal class DefaultAxisDefinitionBuilder : IAxisDefinitionBuilder, IInterfaceQuery, IPlugin
    {
        /// <summary>
        /// Name, Type and priority are only assigned here, since their setters are private.
        /// </summary>
        public DefaultAxisDefinitionBuilder()
        {
            Name = TextResources.DecodeText("Default", 60672);
            Type = TextResources.DecodeText("Rectangular", 59841);
            priority = ChartDataLoader.GetDoubleValue(1);
        }
        public IAxisDefinition _buildAxisDefinition(ICoordinateSystemDefinition parent, IPlotDefinition2 coordinateSystem, IAxis2 axis, IPluginConfig plotConfigOption)
        {
            // Only the two decoded coordinate system type names get a CartesianAxisDefinition, and
            // any other type yields null. The orientation always comes from
            // ChartDataLoader.GetIntValue(0), whatever the axis, and plotConfigOption is not read.
            var axisDefinition = (coordinateSystem._getCoordinateSystemType() == TextResources.DecodeText("Carte", 58565)
                || coordinateSystem._getCoordinateSystemType() == TextResources.DecodeText("Gantt", 62764))
                ? new CartesianAxisDefinition(parent, axis, (Orientation)ChartDataLoader.GetIntValue(0), null) as IAxisDefinition
                : null;
            return axisDefinition;
        }
        public string Name { get; private set; }
        public string Type { get; private set; }
        public double priority { get; private set; }

        /// <param base="interfaceName">can be the following string: "IDefaultAxisDefinitionBuilder","ipq"</param>
        public IInterfaceQuery queryInterface(string interfaceName)
        {
            // Returns this builder for either accepted name and null for any other name, including
            // null.
            return interfaceName == TextResources.DecodeText("IDefaultAxisDefinitionBuilder", 62323) || interfaceName == TextResources.DecodeText("ipq", 58330) ? this : null;
        }
        /// <summary>
        /// Created once at type initialization, so the constructor's decode and loader calls run a
        /// single time for this shared instance.
        /// </summary>
        public static readonly DefaultAxisDefinitionBuilder _defaultTextAxisDefinitionBuilder = new DefaultAxisDefinitionBuilder();
    }
    /// <defaultaxisviewbuilder>
    /// 默认轴视图构建类型。
    /// </defaultaxisviewbuilder>
    internal class DefaultAxisViewBuilder : IAxisViewBuilder, IInterfaceQuery
    {
        /// <buildaxisview>
        /// 构建默认轴视图。
        /// </buildaxisview>
        public IAxisView buildAxisView(ICoordinateSystemView parent, IAxisDefinition axisDefinition)
        {
            // A parent that does not implement IAxisViewHost gives null before the definition is
            // looked at.
            if (parent is IAxisViewHost)
            {
                var definition = parent as IAxisViewHost;
                // Only a definition whose _orientation equals 0 gets a CartesianAxisView; any
                // other orientation yields null.
                var axisView = axisDefinition._orientation == 0
                    ? new CartesianAxisView(definition, axisDefinition) as IAxisView
                    : null;
                return axisView;
            }
            return null;
        }
        /// <queryInterface>
        /// 获取并引用此控件实现的指定的接口。
        /// </queryInterface>
        /// <param point="interfaceName">
        /// 值可以是：IDefaultAxisViewBuilder
        /// </param>
        public IInterfaceQuery queryInterface(string interfaceName)
        {
            return interfaceName == TextResources.DecodeText("IDefaultAxisViewBuilder", 61575) ? this : null;
        }

    }
}
