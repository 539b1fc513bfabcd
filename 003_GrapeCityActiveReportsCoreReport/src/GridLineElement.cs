/*
 * Holds a chart gridline element and the plugin registries and policies that decide how axis
 * labels are expanded and laid out and whether gridlines show. GridLineElement keeps a tick value
 * and a major/minor flag, and fixes its stroke width once at construction from the owning axis
 * options or a default line style. It answers hit tests against a shape that subclasses supply.
 * Each registry lazily creates one shared instance under a lock, walks the entries resolved from a
 * config list, and returns the first non-null policy a builder produces. Of the registries, only
 * the gridline display one falls back to a default instead of null.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using GrapeCity.Core.Drawing;
using GrapeCity.DataVisualization;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Chart.Internal;
using GrapeCity.DataVisualization.Drawing;
using GrapeCity.DataVisualization.Graphics;
using GrapeCity.DataVisualization.Options;
using GrapeCity.DataVisualization.Util;
using GrapeCity.Lang;
using GrapeCity.DataVisualization.Chart.Rendering;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Subclasses supply both the drawn shape and the hit-test shape; this base handles styling,
    /// hit testing, orientation and interface lookup through the owning axis view.
    /// </summary>
    internal abstract class GridLineElement : ChartElement3<IAxisView>, IGridLineView, IView, IInterfaceQuery, IOrientedAxis, IElementView, IChartBinding, IShapeContainer
    {
        protected const double _GridlineHittestSpace = 5d;
        /// <summary>
        /// Set once in the constructor, so changes to the axis grid style after construction do not
        /// reach an existing element.
        /// </summary>
        protected readonly double strokeWidth;
        private bool _isMajor;
        private double _tickValue;
        /// <summary>
        /// Wrapped by the shapes property into a one-item list.
        /// </summary>
        protected abstract IShape _shape();
        public double Tick
        {
            get => _tickValue;
            private set => _tickValue = value;
        }
        /// <summary>
        /// A z-level mismatch returns null at once, without asking the base class. A hit on the
        /// gridline shape reports this element as both view and source with ElementType.Grid. Only
        /// a miss, or a null hit-test shape, falls through to the base hit test.
        /// </summary>
        public override PlotElementInfo _hitTest(IPoint point, int zLevel, IPredicate<PlotElementInfo> filter)
        {
            if (_zLevel != zLevel)
                return null;
            ShapeBase path = _hitTestShape();
            if (path != null)
            {
                if (GeometryUtils._shapeContainsPoint(path, point))
                {
                    PlotElementInfo element = new PlotElementInfo(point, this, this, ElementType.Grid, null);
                    // A rejecting filter ends the search with null; the base hit test is not tried
                    // in that case.
                    if (filter != null && !filter.predicate(element))
                        return null;
                    return element;
                }
            }
            return base._hitTest(point, zLevel, filter);
        }
        public GridLineElement(IAxisView axisView, double tick, bool isMajor = true) : base(axisView)
        {
            Tick = tick;
            this.isMajor = isMajor;
            // Uses the axis option's major or minor strokeWidth when it is set. Otherwise it uses
            // the default line style's width, which must then have a value. For example, a major
            // line whose majorGridStyle.strokeWidth is null takes its width from the default line
            // style. Owner is read here, so the base constructor must already have stored
            // axisView.
            if (isMajor)
                strokeWidth = GetMajorGridStyle().strokeWidth == null ? GetDefaultMajorLineStyle().strokeWidth.Value : GetMajorGridStyle().strokeWidth.Value;
            else
                strokeWidth = GetMinorGridStyle().strokeWidth == null ? GetDefaultMinorLineStyle().strokeWidth.Value : GetMinorGridStyle().strokeWidth.Value;
        }
        protected IAxisView GetOwnerView() => Owner;
        protected BackgroundStyle GetMinorGridStyle()
        {
            return GetOwnerView()._getDefinition()._option.minorGridStyle;
        }
        protected IStyle2 GetDefaultMinorLineStyle()
        {
            return BorderStyles._defaultLineStyle();
        }
        protected BackgroundStyle GetMajorGridStyle()
        {
            return GetOwnerView()._getDefinition()._option.majorGridStyle;
        }
        protected IStyle2 GetDefaultMajorLineStyle()
        {
            return BorderStyles._defaultLineStyle();
        }
        /// <summary>
        /// Applies three style layers in a fixed order: the chart config style, then the plot area
        /// style, then the axis option style, so the axis layer is applied last.
        /// </summary>
        protected void ApplyGridlineStyle(IStyle2 strokeStyle)
        {
            ICoordinateSystemDefinition cs = GetOwnerView()._getCoordinateSystemView()._getDefinition();
            ChartOptionConverter._applyStyleOption(strokeStyle, cs._getDvConfigOption().style);
            ChartOptionConverter._applyStyleOption(strokeStyle, cs._getPlotAreaOption().style);
            ChartOptionConverter._applyStyleOption(strokeStyle, GetOwnerView()._getDefinition()._option.style);
        }
        public abstract void _unvisualizeGridline(List<double> tickValues);
        public GrapeCity.DataVisualization.Options.ElementType ElementType => GrapeCity.DataVisualization.Options.ElementType.Grid;
        public IElementView parent => GetOwnerView();
        /// <summary>
        /// Builds a new list on every read, holding the single shape from _shape().
        /// </summary>
        public List<IShape> shapes
        {
            get
            {
                return new List<IShape>() { _shape() };
            }
        }
        /// <summary>
        /// Maps the axis definition's orientation; any value other than Horizontal becomes
        /// Vertical.
        /// </summary>
        public GrapeCity.DataVisualization.Chart.Orientation orientation => GetOwnerView()._getDefinition()._orientation == Orientation.Horizontal ? GrapeCity.DataVisualization.Chart.Orientation.Horizontal : GrapeCity.DataVisualization.Chart.Orientation.Vertical;
        public bool isMajor
        {
            get => _isMajor;
            private set => _isMajor = value;
        }
        /// <summary>
        /// Returns this element for two interface keys and defers every other key to the base
        /// class.
        /// </summary>
        public override IInterfaceQuery queryInterface(string type)
        {
            if (type == TextResources.DecodeText("", 59500) || type == TextResources.DecodeText("", 61486))
            {
                return this;
            }

            return base.queryInterface(type);
        }
        protected abstract ShapeBase _hitTestShape();
    }

    /// <summary>
    /// Starts with an empty builder list, so an expand policy can only come from entries that
    /// Resolve yields for the given configs and extensions.
    /// </summary>
    internal class AxisLabelExpandPolicyBuilder : PluginRegistryBase<ILabelExpandPolicyBuilder>
    {
        private static AxisLabelExpandPolicyBuilder instance;
        public const string _pluginType = "AxisLabelExpandPolicy";

        /// <summary>
        /// Synchronized on a static method locks on the type, so concurrent first calls still
        /// create a single shared instance.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static AxisLabelExpandPolicyBuilder defaultBuildInAxisLabelExpandPolicyBuilders()
        {
            if (instance == null)
            {
                instance = new AxisLabelExpandPolicyBuilder(new List<ILabelExpandPolicyBuilder>(), TextResources.DecodeText("", 62893));
            }
            return instance;
        }

        public AxisLabelExpandPolicyBuilder(List<ILabelExpandPolicyBuilder> builders, string pluginType) : base(builders, pluginType)
        {
        }

        protected override ILabelExpandPolicyBuilder CreateItem(IPlugin builder)
        {
            return builder as ILabelExpandPolicyBuilder;
        }

        /// <summary>
        /// Returns the first non-null policy in the order Resolve yields entries; returns null when
        /// none applies or nothing resolves.
        /// </summary>
        public ILabelExpandPolicy _axisLabelExpandPolicy(IAxisView axisView, List<IPluginConfig> extensionInfos, PluginCollection extensions = null)
        {
            foreach (PluginEntry<ILabelExpandPolicyBuilder> builder in Resolve(extensionInfos, extensions))
            {
                var policy = builder.item._buildAxisLabelExpandPolicy(axisView, extensionInfos);
                if (policy != null)
                    return policy;
            }

            return null;
        }

    }

    internal class AxisLabelLayoutPolicyBuilder : PluginRegistryBase<ILabelLayoutPolicyBuilder>
    {
        private static AxisLabelLayoutPolicyBuilder instance;
        public const string _pluginType = "AxisLabelLayoutPolicy";

        [MethodImpl(MethodImplOptions.Synchronized)]
        public static AxisLabelLayoutPolicyBuilder defaultBuildInAxisLabelLayoutPolicyBuilders()
        {
            if (instance == null)
            {
                // Seeded with DefaultAxisLabelLayoutPolicy, whose builder method returns itself
                // for any axis and config.
                instance = new AxisLabelLayoutPolicyBuilder(new List<ILabelLayoutPolicyBuilder>()
                {
                    DefaultAxisLabelLayoutPolicy.defaultAxisLabelLayoutPolicy
                }, TextResources.DecodeText("", 58016));
            }

            return instance;
        }

        public AxisLabelLayoutPolicyBuilder(List<ILabelLayoutPolicyBuilder> builders, string pluginType) : base(builders, pluginType)
        {
        }

        protected override ILabelLayoutPolicyBuilder CreateItem(IPlugin builder)
        {
            return builder as ILabelLayoutPolicyBuilder;
        }

        /// <summary>
        /// First non-null policy wins; null only if no resolved builder produces one.
        /// </summary>
        public ILabelLayoutPolicy _axisLabelLayoutPolicy(IAxisView axisView, List<IPluginConfig> extensionInfos, PluginCollection extensions = null)
        {
            foreach (PluginEntry<ILabelLayoutPolicyBuilder> builder in Resolve(extensionInfos, extensions))
            {
                var policy = builder.item._buildAxisLabelLayoutPolicy(axisView, extensionInfos);
                if (policy != null)
                    return policy;
            }
            return null;
        }

    }

    internal class GridLineDisplayPolicyBuilder : PluginRegistryBase<IGridLineDisplayPolicyBuilder>
    {
        private static GridLineDisplayPolicyBuilder instance;
        public const string _pluginType = "GridLineDisplayPolicyBuilder";

        [MethodImpl(MethodImplOptions.Synchronized)]
        public static GridLineDisplayPolicyBuilder _defaultBuildInGridLineDisplayPolicyBuilders()
        {
            if (instance == null)
            {
                // The built-in builder list is empty; the default display policy is supplied by
                // _gridLineDisplayPolicy instead.
                instance = new GridLineDisplayPolicyBuilder(new List<IGridLineDisplayPolicyBuilder>()
                {

                }, TextResources.DecodeText("", 60606));
            }

            return instance;
        }

        public GridLineDisplayPolicyBuilder(List<IGridLineDisplayPolicyBuilder> builders, string pluginType) : base(builders, pluginType)
        {
        }

        protected override IGridLineDisplayPolicyBuilder CreateItem(IPlugin builder)
        {
            return builder as IGridLineDisplayPolicyBuilder;
        }

        /// <summary>
        /// Never returns null: when no resolved builder yields a policy, it returns the shared
        /// DefaultGridLineDisplayPolicy.
        /// </summary>
        public IGridLineDisplayPolicy _gridLineDisplayPolicy(List<IPluginConfig> infos, PluginCollection extensions)
        {
            foreach (PluginEntry<IGridLineDisplayPolicyBuilder> builder in Resolve(infos, extensions))
            {
                var policy = builder.item._buildGridLineDisplayPolicy();
                if (policy != null)
                    return policy;
            }

            return DefaultGridLineDisplayPolicy._defaultGridLineDisplayPolicy;
        }

    }

    /// <summary>
    /// Gives fixed answers whatever the input: wrapping is allowed, the auto angle is 0, the layout
    /// count is 2, and there is no overflow mode or separator list.
    /// </summary>
    internal class DefaultAxisLabelLayoutPolicy : ILabelLayoutPolicy, IInterfaceQuery, ILabelLayoutPolicyBuilder
    {
        public bool _canWordWrap(string text, double width, IRenderSurface labelItem)
        {
            return true;
        }

        public double _autoChangeAngle(double? angle)
        {
            return 0.0d;
        }

        public double _layoutCount()
        {
            return 2.0d;
        }

        public TextOverflow? _autoOverflow(double? angle)
        {
            return null;
        }

        public List<string> _wordWrapSeparators()
        {
            return null;
        }

        /// <summary>
        /// Builds itself for any axis, ignoring the config list.
        /// </summary>
        public ILabelLayoutPolicy _buildAxisLabelLayoutPolicy(IAxisView axisView, List<IPluginConfig> extensionInfos)
        {
            return this;
        }
        /// <summary>
        /// Returns null for keys it does not recognise; there is no base lookup to defer to.
        /// </summary>
        public IInterfaceQuery queryInterface(string type)
        {
            if (type == TextResources.DecodeText("", 58426) || type == TextResources.DecodeText("", 57976))
                return this;

            return null;
        }
        public static readonly DefaultAxisLabelLayoutPolicy defaultAxisLabelLayoutPolicy = new DefaultAxisLabelLayoutPolicy();
    }

    internal class DefaultGridLineDisplayPolicy : IGridLineDisplayPolicy
    {
        /// <summary>
        /// True only when labels are rendered and the axis sits at the bottom. For example, a top
        /// axis with labels returns false.
        /// </summary>
        public bool _shouldDisplay(AxisPosition position, IRenderState style)
        {
            if (style._renderLabel && position == AxisPosition.Bottom)
                return true;

            return false;
        }
        public static readonly DefaultGridLineDisplayPolicy _defaultGridLineDisplayPolicy = new DefaultGridLineDisplayPolicy();
    }

    internal class ExcelAxisLabelExpandPolicy : ILabelExpandPolicy, IInterfaceQuery, ILabelExpandPolicyBuilder, IPlugin
    {
        public string Name => TextResources.DecodeText("", 62966);
        public string Type => TextResources.DecodeText("", 60035);
        public double priority => 0.0d;
        /// <summary>
        /// Vertical axes return null. For horizontal axes, the top and height come from the union
        /// of the visible label rectangles, or from the core rectangle when no label is visible.
        /// The horizontal extent is then rebuilt from the core rectangle, widened by half the
        /// widest label on each side. For example, core Left 100 and width 400 with a 60-wide label
        /// give Left 70 and width 460.
        /// </summary>
        public IRectangle _expand(IAxisLabelMeasure rect)
        {
            if (rect._getDefinition()._orientation == Orientation.Vertical)
                return null;

            IRectangle union = null;

            double labelMaxWidth = 0.0d;
            foreach (IAxisLabelView labelView in rect._labelViews())
            {
                if (!labelView._isVisible())
                    continue;
                var labelViewRect = rect._getLabelViewRectangle(labelView);
                // The first visible rectangle seeds the union as a clone; later ones are merged
                // into it.
                union = union == null ? labelViewRect.clone() : RectangleUtil._unionOfRectangles(union, labelViewRect);
                labelMaxWidth = System.Math.Max(labelMaxWidth, labelViewRect.width);
            }

            var coreRect = rect._rectangle();
            var resultRect = (union != null ? union : coreRect.clone());
            resultRect.Left = coreRect.Left - labelMaxWidth / 2;
            resultRect.width = coreRect.width + labelMaxWidth;
            return resultRect;
        }

        /// <summary>
        /// Builds itself only when the config list is non-empty, the axis view implements
        /// IAxisLabelMeasure, and some config matches both this Type and this Name.
        /// </summary>
        public ILabelExpandPolicy _buildAxisLabelExpandPolicy(IAxisView axisView, List<IPluginConfig> extensionInfos)
        {
            if (extensionInfos != null)
            {
                if (axisView is IAxisLabelMeasure && extensionInfos.Count > 0)
                {
                    if (ArrayExtensions.filter<IPluginConfig>(extensionInfos, (IPluginConfig x) => x.type == this.Type && x.name
                        == this.Name).Count > 0)
                    {
                        return this;
                    }
                }
            }
            return null;
        }

        public IInterfaceQuery queryInterface(string type)
        {
            if (type == TextResources.DecodeText("", 59371) || type == TextResources.DecodeText("", 61873) || type == TextResources.DecodeText("", 58826))
                return this;
            return null;
        }
        public static readonly ExcelAxisLabelExpandPolicy excelAxisLabelExpandPolicy = new ExcelAxisLabelExpandPolicy();
    }

    internal class ExcelAxisLabelLayoutPolicy : ILabelLayoutPolicy, IInterfaceQuery, ILabelLayoutPolicyBuilder, IPlugin
    {
        /// <summary>
        /// Same matching rule as the expand policy, but there is no check on the axis view type.
        /// </summary>
        public ILabelLayoutPolicy _buildAxisLabelLayoutPolicy(IAxisView axisView, List<IPluginConfig> extensionInfos)
        {
            if (extensionInfos != null)
            {
                if (extensionInfos.Count > 0)
                {
                    if (ArrayExtensions.filter<IPluginConfig>(extensionInfos, (IPluginConfig x) => x.type == this.Type && x
                        .name == this.Name).Count > 0)
                    {                        
                        return this;
                    }
                }
            }
            return null;
        }

        public string Name => TextResources.DecodeText("", 59755);
        public string Type => TextResources.DecodeText("", 61179);
        public double priority => 0.0d;
        /// <summary>
        /// When the label surface exposes a text-wrap host with a wrap policy, it asks that policy
        /// to wrap the text at the given width using the "-" separator. Without such a host it
        /// allows wrapping.
        /// </summary>
        public bool _canWordWrap(string text, double width, IRenderSurface labelItem)
        {
            if (labelItem != null && labelItem.queryInterface(TextResources.DecodeText("", 63169)) is ITextWrapHost renderItem && renderItem.wordWrapPolicy != null)
            {
                return renderItem.wordWrapPolicy.buildWrappedStrings(labelItem.renderEngine, text, width, _wordWrapSeparators()).canWrap;
            }
            return true;
        }

        /// <summary>
        /// Any specified angle, including 0, yields 90; a null angle yields 0.
        /// </summary>
        public double _autoChangeAngle(double? angle)
        {
            return angle.HasValue ? 90.0 : 0.0;
        }

        /// <summary>
        /// Returns 0, where the default layout policy returns 2.
        /// </summary>
        public double _layoutCount()
        {
            return 0.0;
        }

        public TextOverflow? _autoOverflow(double? angle)
        {
            // A null angle or an angle of 0 gives Hide; any other angle, such as 45, gives
            // Rotation.
            return angle.HasValue ? (angle.GetValueOrDefault() == 0.0 ? TextOverflow.Hide : TextOverflow.Rotation) : TextOverflow.Hide;
        }

        public List<string> _wordWrapSeparators()
        {
            // Builds a new list on every call, so callers may change it freely.
            return new List<string> { "-" };
        }

        public IInterfaceQuery queryInterface(string type)
        {
            if (type == TextResources.DecodeText("", 62693) || type == TextResources.DecodeText("", 62507) || type == TextResources.DecodeText("", 59548))
            {
                return this;
            }
            return null;
        }
        /// <summary>
        /// Shared instance used where this policy is registered or referenced directly.
        /// </summary>
        public static readonly ExcelAxisLabelLayoutPolicy excelAxisLabelLayoutPolicy = new ExcelAxisLabelLayoutPolicy();
    }
}
