/*
 * Four plugin classes each report the name "default", a type string and priority 0, and answer
 * interface queries with themselves or null. PointSpacePolicyPlugin builds a donut segment
 * calculator for tree-map views or pie-style bar series, turning plugin config arguments into
 * donut options. AxisModePlugin and RectangleBarLayoutPlugin return themselves from
 * buildViewLayout only for matching bar series views, and their layout overrides widen zero-size
 * shapes. GridLinePlugin shows grid lines according to the render state's label flag.
 */
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Chart.SpacePolicy;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class PointSpacePolicyPlugin : ISpacePolicyProvider, IInterfaceQuery, IPlugin
    {
        public PointSpacePolicyPlugin()
        {
            this.Name = "default";
            this.Type = "PiePlotSpacePolicyAllocator";
            this.priority = 0;
        }

        public string Name { get; private set; }

        public string Type { get; private set; }

        public double priority { get; private set; }

        /// <summary>
        /// Only tree-map hierarchical views and bar series whose _isPie is true get a calculator.
        /// Other hierarchical views and all other views get null. The options passed in may be null
        /// when the config has no arguments.
        /// </summary>
        public IDonutShapeBuilder _buildPointSpacePolicy(IPlotViewBase a, IPluginConfig b)
        {
            if (a is IHierarchicalPlotView)
            {
                if ((a as IHierarchicalPlotView) is ITreeMapPlotView)
                {
                    return new DonutSegmentCalculator(_toDonutOptions(b));
                }
            }
            else if (a is IBarSeriesView && (a as IBarSeriesView)._isPie())
            {
                return new DonutSegmentCalculator(_toDonutOptions(b));
            }

            return null;
        }

        public IInterfaceQuery queryInterface(string serviceName)
        {
            // Both the generic plugin type and the pie allocator type resolve to this same
            // instance.
            return serviceName == Plugin.type || serviceName == PiePlotSpacePolicyAllocator.type
                ? this
                : null;
        }

        private DonutOptions _toDonutOptions(IPluginConfig a)
        {
            // A null config or null arguments yields null options.
            if (a != null && a.arguments != null)
            {
                var arg = a.arguments;

                // Arguments that already are DonutOptions are returned as they are. Otherwise a
                // DonutOption is built from arg.option(), with a strict-mode value only when the
                // arguments implement IStrictModeOption, else null.
                if (arg is DonutOptions)
                {
                    return arg as DonutOptions;
                }
                else
                {
                    var strictMode = arg is IStrictModeOption ? (arg as IStrictModeOption)._strictMode : null;
                    return new DonutOption(arg.option(), strictMode);
                }
            }

            return null;
        }

        /// <summary>
        /// Shared default instance of this plugin.
        /// </summary>
        public static readonly PointSpacePolicyPlugin _defaultPlugin = new PointSpacePolicyPlugin();
    }

    internal class AxisModePlugin : PointViewLayoutBase, IViewLayoutBuilder, IInterfaceQuery, IPlugin
    {
        public AxisModePlugin()
        {
            this.Name = "default";
            this.Type = "CartesianPlotView";
            this.priority = 0;
        }

        public string Name { get; private set; }

        public string Type { get; private set; }

        public double priority { get; private set; }

        public override ISectorShape layout(ISectorShape a, bool b)
        {
            var r = a;
            // Only an exactly zero sweep with b false is changed. For example, a sector with
            // sweepAngle 0 becomes one with the same center, radii and start angle but a sweep of
            // PI/10, which is 18 degrees. Any other sector is returned unchanged.
            if (!b && a.sweepAngle == 0)
            {
                r = new SectorShape(a.center, a.radius, a.innerRadius, a.startAngle, MathHelper.PI / 10);
            }

            return r;
        }

        public IInterfaceQuery buildViewLayout(IElementView a)
        {
            var plotView = PlotViewConverter._toPlotView(a);

            if (plotView != null && plotView is IBarSeriesView)
            {
                // Only the Quadrant and Cross axis modes claim the view. Every other mode, and any
                // view that is not a bar series, gets null.
                var axisMode = (plotView as IBarSeriesView)._getCartesianPlotDefinition()._getAxisMode();
                if (axisMode == AxisMode.Quadrant
                    || axisMode == AxisMode.Cross)
                {
                    return this;
                }
            }

            return null;
        }

        /// <summary>
        /// Both cartesian plot view names resolve to this instance, and every other name falls back
        /// to the base class lookup.
        /// </summary>
        public override IInterfaceQuery queryInterface(string a)
        {
            if ((a == "EXTENDS_cartesianPlotView") || (a == "cartesianPlotView"))
            {
                return this;
            }

            return base.queryInterface(a);
        }

        public static readonly AxisModePlugin defaultPlugin = new AxisModePlugin();
    }

    internal class RectangleBarLayoutPlugin : BarViewLayoutBase, IViewLayoutBuilder, IInterfaceQuery, IPlugin
    {
        public RectangleBarLayoutPlugin()
        {
            this.Name = "default";
            this.Type = "CartesianPlotView";
            this.priority = 0;
        }

        public string Name { get; private set; }

        public string Type { get; private set; }

        public double priority { get; private set; }

        public override IRectangle layout(IRectangle a, bool b)
        {
            var r = a.clone();
            // With b false only a non-positive height is raised to 1, and with b true only a
            // non-positive width is. For example, width 20 and height 0 with b false gives width
            // 20 and height 1. The same rectangle with b true is left unchanged.
            if (r.height <= 0 && !b)
            {
                r.height = 1;
            }
            else if (r.width <= 0 && b)
            {
                r.width = 1;
            }

            return r;
        }

        public IInterfaceQuery buildViewLayout(IElementView a)
        {
            var plotView = PlotViewConverter._toPlotView(a);

            if (plotView != null && plotView is IBarSeriesView)
            {
                // Only bar series that report rectangle bars get this layout, and all other views
                // get null.
                if ((plotView as IBarSeriesView)._isRectangleBar())
                {
                    return this;
                }
            }

            return null;
        }

        public override IInterfaceQuery queryInterface(string a)
        {
            if ((a == "EXTENDS_cartesianPlotView") || (a == "cartesianPlotView"))
            {
                return this;
            }

            return base.queryInterface(a);
        }

        public static readonly RectangleBarLayoutPlugin defaultPlugin = new RectangleBarLayoutPlugin();
    }

    internal class GridLinePlugin : IGridLineDisplayPolicy, IGridLineDisplayPolicyBuilder, IInterfaceQuery, IPlugin
    {
        public GridLinePlugin()
        {
            this.Name = "default";
            this.Type = "GridLineDisplayPolicy";
            this.priority = 0;
        }

        public string Name { get; private set; }

        public string Type { get; private set; }

        public double priority { get; private set; }

        /// <summary>
        /// The result depends only on b._renderLabel, and the axis position a is ignored.
        /// </summary>
        public bool _shouldDisplay(AxisPosition a, IRenderState b)
        {
            return b._renderLabel ? true : false;
        }

        /// <summary>
        /// The builder and the policy are the same instance.
        /// </summary>
        public IGridLineDisplayPolicy _buildGridLineDisplayPolicy()
        {
            return this;
        }

        public IInterfaceQuery queryInterface(string a)
        {
            // Only the generic plugin type resolves here.
            if (a == Plugin.type)
            {
                return this;
            }

            return null;
        }
    }
}
