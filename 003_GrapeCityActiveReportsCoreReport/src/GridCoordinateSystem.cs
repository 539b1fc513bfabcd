/*
 * Defines a coordinate system definition type and the plugin that creates it. The plugin builds a
 * `CartesianRadialDefinition` only when the requested system type matches one resource string, and
 * returns null otherwise. It reports a name, a type and priority 1. It answers interface queries
 * with itself for two interface names. A single shared instance is exposed as `_defaultPlugin`.
 */
using GrapeCity.ActiveReports.Core.ReportItems.Chart;
using GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// 栅格坐标系类型
    /// </summary>
    internal class CartesianRadialDefinition : CoordinateSystemDefinitionBase
	{
        /// <summary>
        /// Passed to the base constructor as the definition's type.
        /// </summary>
        public const string _type = "CartesianRadial";

        public CartesianRadialDefinition(IPlotAreaDefinition plotArea, System.Nullable<GrapeCity.DataVisualization.Options.HAlign> horizontalAlign, System.Nullable<GrapeCity.DataVisualization.Options.VAlign> verticalAlign) : base(plotArea, _type, horizontalAlign, verticalAlign, CoordinateSystemViewBuilder2._viewBuilder)
        {
        }
    }

    /// <summary>
    /// 栅格坐标系插件
    /// </summary>
    internal class CartesianRadialPlugin : ICoordinateSystemDefinitionBuilder, IPlugin
    {
        /// <summary>
        /// Name and type come from the same resource entry, and priority is fixed at 1.
        /// </summary>
        public CartesianRadialPlugin()
        {
            Name = TextResources.DecodeText("", 63663);
            Type = TextResources.DecodeText("", 63663);
            priority = 1;
        }

        public ICoordinateSystemDefinition _buildCoordinateSystemDefinition(IPlotAreaDefinition plotArea, string systemType, System.Nullable<GrapeCity.DataVisualization.Options.HAlign> horizontalAlign, System.Nullable<GrapeCity.DataVisualization.Options.VAlign> verticalAlign)
        {
            // Any other system type string yields null.
            return systemType == TextResources.DecodeText("", 60200) ? new CartesianRadialDefinition(plotArea, horizontalAlign, verticalAlign) : null;
        }

        private string nameValue;
        private string typeValue;
        private double priorityValue;

        /// <summary>
        /// Name, Type and priority have private setters, so they are set only in the constructor.
        /// </summary>
        public string Name
        {
            get
            {
                return nameValue;
            }

            private set
            {
                nameValue = value;
            }
        }

        public string Type
        {
            get
            {
                return typeValue;
            }

            private set
            {
                typeValue = value;
            }
        }

        public double priority
        {
            get
            {
                return priorityValue;
            }

            private set
            {
                priorityValue = value;
            }
        }

        public IInterfaceQuery queryInterface(string interfaceName)
        {
            // Returns this plugin for either of two interface names, and null for any other name.
            return (interfaceName == TextResources.DecodeText("", 62486) || interfaceName == TextResources.DecodeText("", 61425)) ? this : null;
        }

        /// <summary>
        /// A shared instance created once when the class is initialized.
        /// </summary>
        public static readonly CartesianRadialPlugin _defaultPlugin = new CartesianRadialPlugin();
    }
}
