/*
 * Default plugin for building coordinate-system layout policies. A shared instance reports its
 * name, plugin type and priority, and answers interface queries for two ids with itself. It
 * returns a radial layout only for BarLabel or LineLabel definitions on models that are both
 * Cartesian and radially traversable.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class CartesianPlugin : ICoordinateSystemLayoutPolicyBuilder, IInterfaceQuery, IPlugin
    {
        public static readonly CartesianPlugin _defaultPlugin = new CartesianPlugin();

        public string Name { get; private set; }
        public string Type { get; private set; }
        public double priority { get; private set; }

        public CartesianPlugin() : base()
        {
            Name = "DefaultPlugin";
            Type = ChartPluginType.coordinateSystemViewBuilder;
            priority = ChartDataLoader.GetDoubleValue(36);
        }

        public IInterfaceQuery queryInterface(string id)
        {
            if ((id == "IDefaultPlugin") || (id == "IBuilderPlugin"))
            {
                return this;
            }
            return null;
        }

        public ICoordinateSystemLayoutPolicy _buildCoordinateSystemViewLayoutPolicy(ICoordinateSystemView model, IPluginConfig viewInfo)
        {
            string type = model._getDefinition()._getType();
            if (model is ICartesianCoordinateSystem && model is IRadialAxisTraversal)
            {
                if ((type == "BarLabel") || (type == "LineLabel"))
                {
                    IChartOption jsonArguments = ((viewInfo != null) ? viewInfo.arguments : null);
                    bool? strictMode = ((jsonArguments is IStrictModeOption) ? ((IStrictModeOption)jsonArguments)._strictMode : null);
                    // Arguments that already hold a radius are used as they are; otherwise their
                    // raw option, or null when there are no arguments, is wrapped together with
                    // any strict-mode flag.
                    RadiusOption radiusOptions = ((jsonArguments is RadiusOption) ? ((RadiusOption)jsonArguments) : new RadiusOptions((jsonArguments != null) ? jsonArguments.option() : null, strictMode));
                    return new RadialLayout(radiusOptions.radius);
                }
            }
            // Any other model or definition type gets no policy.
            return null;
        }
    }
}
