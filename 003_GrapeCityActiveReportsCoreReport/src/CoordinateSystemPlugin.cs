/*
 * Provides a coordinate system plugin. Asked for the default chart plugin interface or the
 * coordinate system definition interface, it returns itself, and it then builds a Cartesian XY
 * plot definition for a plot area when the requested coordinate system type equals its own Type.
 * One shared static instance is exposed.
 */
using GrapeCity.DataVisualization.Resources;
using GrapeCity.DataVisualization.Options;
using System;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class CoordinateSystemPlugin : ICoordinateSystemDefinitionBuilder, IInterfaceQuery, IPlugin
    {
        /// <summary>
        /// 构造类CoordinateSystemPlugin的对象
        /// </summary>
        public CoordinateSystemPlugin()
        {
            this.Name = "";
            this.priority = 1;
            this.Type = "";
        }
        public ICoordinateSystemDefinition _buildCoordinateSystemDefinition(IPlotAreaDefinition plotArea, string coordinateSystemType, HAlign? horizontalAlign, VAlign? verticalAlign)
        {
            // A type that does not match yields null rather than throwing.
            if (coordinateSystemType == this.Type)
                return new CartesianXyPlot(plotArea, horizontalAlign, verticalAlign, null);
            return null;
        }

        public string Name { get; private set; }
        public string Type { get; private set; }
        public double priority { get; private set; }

        public IInterfaceQuery queryInterface(string interfaceType)
        {
            // Either interface name returns this same object; any other name returns null.
            if (interfaceType == ChartPluginInterfaceType.DEFAULT || interfaceType == PluginInterfaceTypes.CoordinateSystemDefinition)
                return this;
            return null;
        }

        public static readonly CoordinateSystemPlugin _defaultPlugin = new CoordinateSystemPlugin();
    }
}
