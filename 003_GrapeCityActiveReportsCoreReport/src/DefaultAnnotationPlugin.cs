/*
 * Plugin registered under "/point" that builds annotation overlay definitions for area, line, bar
 * and pie plots. A ChartOverlay option is wrapped directly, while a "/css" ConditionOption has its
 * options converted into ShapeOptions first. Every other plot or option kind yields null. A shared
 * static instance is exposed as _defaultPlugin.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends {
    internal class DefaultAnnotationPlugin : IOverlayDefinitionFactory, IInterfaceQuery, IPlugin {

        private string _name;
        private string _type;
        private double _priority;

        public DefaultAnnotationPlugin() : base() {
            Name = "/point";
            Type = "/point";
            priority = 0;
        }

        public IOverlayDefinition _buildOverlayDefinition(IPlotDefinition2 _latestOption, IChartOption _generalOption, IPluginConfig _renderContext) {
            // Plots of any other kind get no annotation, which is signalled by null.
            if (_latestOption is IAreaChartModel || _latestOption is ILineChartModel || _latestOption is IBarChartModel || _latestOption is IPieChartModel) {
                if (_generalOption is ChartOverlay) {
                    ChartOverlay _rect = _generalOption as ChartOverlay;
                    return new AnnotationShapeHost(_latestOption, _rect);
                } else if ((_generalOption is ConditionOption) && ((_generalOption as ConditionOption).type == "/css")) {
                    ConditionOption _rule = _generalOption as ConditionOption;
                    // Strict mode is passed only when the rule implements IStrictModeOption;
                    // otherwise null is passed.
                    return new AnnotationShapeHost(_latestOption, new ShapeOptions(_generalOption.option(), _rule is IStrictModeOption ? (_rule as IStrictModeOption)._strictMode : null));
                }
            }
            return null;
        }

        public string Name { get { return _name; } private set { _name = value; } }

        public string Type { get { return _type; } private set { _type = value; } }

        public double priority { get { return _priority; } private set { _priority = value; } }

        public IInterfaceQuery queryInterface(string a) {
            // Returns itself for the annotation and generic component interface names, and null
            // for any other name.
            return a == "/annotation" || a == "global.generic.component" ? this : null;
        }

        /// <summary>
        /// Shared instance; the constructor stays public, so further instances can still be
        /// created.
        /// </summary>
        public static readonly DefaultAnnotationPlugin _defaultPlugin = new DefaultAnnotationPlugin();

    }
}
