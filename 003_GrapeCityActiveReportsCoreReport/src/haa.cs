/*
 * Builds the pieces that chart overlays and plot areas need: a legend symbol that draws a fixed
 * caption, shape path strings, a nullable X/Y range, cached palette colors, and abstract bases for
 * overlay views and overlay items. Overlay items get colors from their owning plot's color
 * iterator and make their ids by adding a suffix to the owner's id. Overlay views keep an
 * expression context that is created lazily by an interface query and cleared by initialize.
 * Plot-area definitions come from the first plugin factory that returns one, with PlotAreaModel2
 * as the fallback.
 */
using GrapeCity.DataVisualization.Options;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Legend symbol for overlays: it holds an annotation style based on its color and renders by
    /// measuring and drawing one fixed string inside the given bounds.
    /// </summary>
    internal class OverlayLegendSymbol : LegendSymbol, IAnnotationStyleHolder, ILegendSymbol
    {
        private readonly IColor color;
        /// <summary>
        /// Built once by the constructor and exposed only through the read-only property below, so
        /// the color passed in is read only at construction time.
        /// </summary>
        private IStyle2 annotationStyle;
        public IStyle2 _annotationStyle
        {
            get { return annotationStyle; }
            private set
            {
                annotationStyle = value;
            }
        }
        /// <summary>
        /// Passes null for the first base argument and uses the overlay legend style builder; the
        /// annotation style is computed last because it reads the color field set just before it.
        /// </summary>
        public OverlayLegendSymbol(IColor color)
            : base(null, OverlayLegendStyleBuilder._overlayLegendSymbolStyleBuilder())
        {
            this.color = color;
            _annotationStyle = CreateAnnotationStyle();
        }

        /// <summary>
        /// Starts from a fresh style and sets text fill only when a color is given; font size is
        /// always set to 14px, even when the color is null.
        /// </summary>
        private IStyle2 CreateAnnotationStyle()
        {
            IStyle2 style = StyleBuilder._buildStyle();
            if (color != null)
            {
                // Reads the color as a solid color's text form.
                string colorText = (color as ISolidColor).color;
                // An empty color text is copied to textFill as it is, instead of going through the
                // color conversion.
                if (colorText == "")
                {
                    style.textFill = "";
                }
                else
                {
                    style.textFill = ColorUtilities._toStringColor(colorText);
                }
            }
            style.fontSize = "14px";
            return style;
        }

        /// <summary>
        /// Applies the symbol style for the current render state, measures the caption as one line,
        /// and places a box of that size near the top-left of the bounds.
        /// </summary>
        public override void render(IRenderSurface surface, IRectangle bounds, IRenderState state)
        {
            IStyle2 style = default(IStyle2);
            ISize size = default(ISize);
            IRectangle textBounds = default(IRectangle);
            // The transform opened here is restored at the end, so style changes made while
            // drawing do not affect later drawing on the surface.
            surface.beginTransform();
            style = symbolStyleBuilder._buildLegendSymbolStyle(this, state, false);
            StyleBuilder._applyAllStyle(surface, style);
            size = surface.measureSingleLineString("Download Trial");
            // Offsets are one sixteenth of the free space, e.g. bounds 200x40 at (10,5) with text
            // 40x8 gives left 10+160/16=20 and top 5+32/16=7.
            textBounds = new Rectangle((bounds.width - size.width) / 16 + bounds.Left, (bounds.height - size.height) / 16 + bounds.Top, size.width, size.height);
            surface.drawMultiLineString("Download Trial", textBounds, TextOverflow.None, HAlign.None);
            surface.restoreTransform();
        }
    }
    /// <summary>
    /// Shape outlines written in SVG path syntax; PathBalloon uses coordinates around the origin at
    /// about unit scale, while the other paths use a 0 to 100 style scale.
    /// </summary>
    internal class ChartShapePaths
    {
        public const string
            PathBalloon = "M -0.5421 -0.8857 A 0.6 0.6 0 1 1 0.5421 -0.8857 C 0.3878 -0.5605 0 -0.42 0 0 C 0 -0.42 -0.3878 -0.5605 -0.5421 -0.8857 Z",
            PathTriangle = "m0,100l50,-100l50,100l-100,0z",
            PathGauge = "M 50,0 L 60, 100 Q 60 ,110 50, 110, T 40, 100 Z",
            PathBalloon2 =
                "m50,0c-14.9112,0 -27.000001,12.6793 -27.000001,28.318866c0,15.643342 27.000001,68.422157 27.000001,68.422157s27.000001,-52.778815 27.000001,-68.422157c0,-15.639566 -12.0852,-28.318866 -27.000001,-28.318866z";
        public static readonly List<double> PathBalloonBBox = new List<double> { 100, 101, 102, 103 };
    }
    /// <summary>
    /// Holds an optional minimum and maximum on each axis; any bound can stay null, and setters
    /// store values with no ordering check.
    /// </summary>
    internal class PlotBounds : IOverlayRange
    {
        private double? minXValue;
        private double? maxXValue;
        private double? minYValue;
        private double? maxYValue;

        public double? minX
        {
            get
            {
                return minXValue;
            }
            set
            {
                minXValue = value;
            }
        }

        public double? maxX
        {
            get
            {
                return maxXValue;
            }
            set
            {
                maxXValue = value;
            }
        }

        public double? minY
        {
            get
            {
                return minYValue;
            }
            set
            {
                minYValue = value;
            }
        }

        public double? maxY
        {
            get
            {
                return maxYValue;
            }
            set
            {
                maxYValue = value;
            }
        }
    }
    /// <summary>
    /// Caches one color taken from an overlay view and hands out a default style color until that
    /// happens.
    /// </summary>
    internal class BaseColorProvider
    {
        private readonly IOverlayViewBase overlayView;
        private IColor baseColor;
        /// <summary>
        /// Returns ChartColor's default style color whenever no palette color has been applied,
        /// including before the first _applyPaletteColor call.
        /// </summary>
        public IColor _baseColor
        {
            get
            {
                if (baseColor == null)
                {
                    return ChartColor._defaultStyleColor();
                }
                return baseColor;
            }
        }

        /// <summary>
        /// Each call asks the overlay view for a color again, and with an iterator-backed view that
        /// takes a further color.
        /// </summary>
        public void _applyPaletteColor()
        {
            baseColor = overlayView._getColor();
        }

        public BaseColorProvider(IOverlayViewBase overlayView)
        {
            this.overlayView = overlayView;
        }
    }
    /// <summary>
    /// Abstract base for overlay views owned by an overlay item: it caches an id, hover state and a
    /// lazily built style model, and reads style values from an optional expression context.
    /// </summary>
    internal abstract class OverlayViewBase2<T0> : ChartElement3<T0>, IOverlayView2,
        IView, IInterfaceQuery, IHoverable, IIdentifiable, IConditionalFormattingHost, IElementView, IChartBinding, IOverlayItem where T0 : IOverlayViewBase
    {
        private string id;
        private bool isHover;
        private ExpressionContext2 expressionContext;
        private IIdentifierResolver identifierResolver;
        /// <summary>
        /// Stays null until _internalStyle is read or a subclass assigns it, and the style property
        /// depends on that.
        /// </summary>
        protected IMarkerStyle internalStyleModel;
        public abstract IView _getParentView();
        protected abstract void LayoutContent(IRenderSurface surface, IRenderState state);
        public abstract IOverlayViewBase _getOverlayView();

        public OverlayViewBase2(T0 owner) : base(owner)
        {
        }
        public IMarkerStyle _internalStyle
        {
            get
            {
                if (internalStyleModel == null)
                {
                    internalStyleModel = new ChartSeriesStyle(new SeriesStyle());
                }
                return internalStyleModel;
            }
        }

        /// <summary>
        /// Works from a fixed input string, so any per-instance variation in ids must come from an
        /// override.
        /// </summary>
        protected virtual string ComputeId()
        {
            return PolygonHelper.SerializeValue("_j5bef7847c74d4c0f8e37ae2e693bfec5");
        }

        /// <summary>
        /// Creates the resolver on first use and then reuses the same one for this view.
        /// </summary>
        protected IIdentifierResolver GetFormatter()
        {
            if (identifierResolver == null)
            {
                identifierResolver = new IdentifierValueResolver(this);
            }
            return identifierResolver;
        }

        protected ExpressionContext2 GetDataStore()
        {
            return expressionContext;
        }

        /// <summary>
        /// Returns defaultValue when there is no context or no stored box. A stored null is
        /// replaced by defaultValue unless keepNull is true, e.g. a stored null with default "red"
        /// gives "red", but with keepNull true it gives null.
        /// </summary>
        protected object GetStyleValue(string key, object defaultValue = null, bool keepNull = false)
        {
            if (expressionContext != null)
            {
                ValueBox box = expressionContext.ReadValue(key, true);
                if (box != null)
                {
                    if (!keepNull)
                    {
                        if (box.value == null)
                        {
                            return defaultValue;
                        }
                    }
                    return box.value;
                }
            }
            return defaultValue;
        }
        public virtual void _layout(IRenderSurface surface, IRenderState state)
        {
            LayoutContent(surface, state);
        }

        public virtual void _initializeStyle()
        {
        }

        /// <summary>
        /// Clearing the context means GetStyleValue returns defaults until an "IAnimationTarget"
        /// query creates a new one.
        /// </summary>
        public virtual void initialize()
        {
            expressionContext = null;
        }

        /// <summary>
        /// A new applier is built on every call and applied to this view, and it then calls back
        /// into the rule hooks below.
        /// </summary>
        public virtual void _runConditionalFormatRules()
        {
            ConditionalFormattingApplier2 applier = new ConditionalFormattingApplier2();
            applier._apply(this);
        }

        public virtual bool _hasLegend()
        {
            return false;
        }

        public IOverlayItem _toOverlayItemModel()
        {
            return this;
        }

        public bool _isHover()
        {
            return isHover;
        }

        public void _updateHover(bool value)
        {
            if (isHover != value)
            {
                isHover = value;
            }
        }

        /// <summary>
        /// Computed once and cached, so later changes that would affect ComputeId do not change an
        /// id already returned.
        /// </summary>
        public string GetId()
        {
            if (id == null)
            {
                id = ComputeId();
            }
            return id;
        }
        public void _applyConditionFormattingRule(IConditionalFormattingRule rule)
        {
            rule._evaluate(this);
        }

        public void _afterApplyConditionFormattingRules()
        {
        }

        /// <summary>
        /// Overlay views never report a hit, so hit testing passes over them.
        /// </summary>
        public override PlotElementInfo _hitTest(IPoint point, int tolerance, IPredicate<PlotElementInfo> filter)
        {
            return null;
        }

        public bool hover
        {
            get
            {
                return _isHover();
            }
            set
            {
                _updateHover(value);
            }
        }

        /// <summary>
        /// Gives null until an internal style model exists; otherwise it builds a new style on each
        /// read and copies the data-point style options from the model into it.
        /// </summary>
        public IStyle2 style
        {
            get
            {
                if (internalStyleModel == null)
                {
                    return null;
                }
                IStyle2 result = StyleBuilder._buildStyle();
                ChartOptionConverter._applyDataPointStyleOption(result, internalStyleModel);
                return result;
            }
        }

        public IOverlayOptionHolder overlay
        {
            get
            {
                // Casts the owner to IElementView, so the owner must implement it or the cast
                // throws.
                return OverlayModelFactory._toOverlayModel((IElementView)Owner);
            }
        }

        public IElementView parent
        {
            get
            {
                // Returns null when the parent view is not an element view, instead of throwing.
                IView view = _getParentView();
                if (view is IElementView)
                {
                    return view as IElementView;
                }
                return null;
            }
        }

        public virtual ElementType ElementType
        {
            get
            {
                return ElementType.DataPoint;
            }
        }
        /// <summary>
        /// The "IAnimationTarget" query creates the expression context if needed, so values read
        /// through GetStyleValue exist only after this query has run.
        /// </summary>
        public override IInterfaceQuery queryInterface(string name)
        {
            if (name == "IDataPointView")
            {
                return this;
            }
            if (name == "IAnimationTarget")
            {
                if (expressionContext == null)
                {
                    expressionContext = new ExpressionContext2(this);
                }
                return expressionContext;
            }
            return base.queryInterface(name);
        }

    }
    /// <summary>
    /// Abstract base for one overlay on a plot: it keeps the overlay definition, builds its id from
    /// the owner's id, and draws colors from the plot's iterator.
    /// </summary>
    internal abstract class OverlayItemBase<T0, T1> : ChartElement3<T0>, IOverlayViewBase,
        IPlotAdditionView, IView, IInterfaceQuery, IIdentifiable, IElementView, IChartBinding, IOverlayOptionHolder where T0 : IPlotViewBase where T1 : IOverlayDefinition
    {
        private string id;
        private IStyle2 defaultStyle;
        protected readonly T1 definition;

        protected abstract void LayoutContent(IRenderSurface surface, IRenderState state);
        public abstract void _buildOverlayItemViews();
        public abstract void useData();
        public OverlayItemBase(T0 owner, T1 definition) : base(owner)
        {
            this.definition = definition;
        }

        /// <summary>
        /// The default style is created on first request through the overridable factory below and
        /// then cached.
        /// </summary>
        public IStyle2 _getDefaultStyle()
        {
            if (defaultStyle == null)
            {
                defaultStyle = CreateDefaultStyle();
            }
            return defaultStyle;
        }

        /// <summary>
        /// The suffix combines the overlay option type with this definition's position among the
        /// plot's overlay definitions, then serializes it with a fixed prefix, e.g. a type "line"
        /// at index 2 is serialized from the prefix plus "line2".
        /// </summary>
        protected string BuildIdSuffix()
        {
            string index = "", typeText = default(string);
            T1 overlayDefinition = default(T1);
            T0 plotView = Owner;
            index = ObjectExtensions.toString(ArrayExtensions.indexOf(plotView._getDefinition()._overlayDefinitions(), _getDefinition()));
            overlayDefinition = definition;
            typeText = overlayDefinition._getOverlayOption().type + index;
            return PolygonHelper.SerializeValue("_s161b6472fce840fa957705e70b49d2f7" + typeText);
        }
        protected virtual IStyle2 CreateDefaultStyle()
        {
            return StyleBuilder._buildStyle();
        }

        /// <summary>
        /// Prefers the plot's own color iterator and falls back to the plot area's iterator when
        /// the plot has none.
        /// </summary>
        private IColorIterator GetColorIterator()
        {
            IPlotView2 plotAreaView = default(IPlotView2);
            IColorIterator iterator = default(IColorIterator);
            T0 plotView = Owner;
            plotAreaView = plotView._getLayoutView()._getPlotAreaView();
            iterator = plotView._colorIterator;
            if (iterator == null)
            {
                iterator = plotAreaView._colorIterator;
            }
            return iterator;
        }

        public override PlotElementInfo _hitTest(IPoint point, int tolerance, IPredicate<PlotElementInfo> filter)
        {
            return null;
        }

        public IOverlayDefinition _getDefinition()
        {
            return definition;
        }

        /// <summary>
        /// Each call asks the iterator for its next color, so repeated calls can give different
        /// colors.
        /// </summary>
        public IColor _getColor()
        {
            return GetColorIterator().Next(true);
        }

        public virtual void _initializeStyle()
        {
        }

        public IPlotViewBase _getPlotView()
        {
            return (IPlotViewBase)Owner;
        }

        public OverlayDisplay _getOverlayDisplay()
        {
            T1 overlayDefinition = definition;
            return overlayDefinition._getDisplay();
        }

        public void _layout(IRenderSurface surface, IRenderState state)
        {
            LayoutContent(surface, state);
        }
        /// <summary>
        /// Caches the owner's id with this item's suffix added, so two overlays of the same type on
        /// one plot differ only by their definition index.
        /// </summary>
        public string GetId()
        {
            if (id == null)
            {
                this.id = ((IPlotViewBase)Owner).GetId() + BuildIdSuffix();
            }
            return id;
        }

        public IChartOption option
        {
            get
            {
                T1 overlayDefinition = definition;
                return overlayDefinition._getOverlayOption();
            }
        }

        /// <summary>
        /// Fixed for every overlay item and, unlike the overlay view base, not virtual.
        /// </summary>
        public ElementType ElementType
        {
            get
            {
                return ElementType.ArcDataPoint;
            }
        }
        public IElementView parent
        {
            get
            {
                return (IElementView)Owner;
            }
        }

        /// <summary>
        /// Answers only the two overlay names and returns null for every other name, without asking
        /// the base class.
        /// </summary>
        public override IInterfaceQuery queryInterface(string name)
        {
            return name != "IDataPointView" && name != "OverlayItemView" ? null : this;
        }

    }
    /// <summary>
    /// Registry of plot-area definition factories collected from plugins, with a single shared
    /// built-in instance.
    /// </summary>
    internal class PlotAreaPlugin : PluginRegistryBase<IPlotAreaDefinitionFactory>
    {
        private static PlotAreaPlugin instance;
        public const string _pluginType = "PlotArea";
        /// <summary>
        /// Synchronized on a static method locks on the type, so concurrent first calls create only
        /// one instance.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static PlotAreaPlugin _buildInPlotAreaDefinitionBuilders()
        {
            if (instance == null)
            {
                instance = new PlotAreaPlugin(new List<IPlotAreaDefinitionFactory>(), "phdl3jos");
            }
            return instance;
        }

        public PlotAreaPlugin(List<IPlotAreaDefinitionFactory> items, string name)
            : base(items, name)
        {
        }

        /// <summary>
        /// Plugins that are not plot-area factories yield null.
        /// </summary>
        protected override IPlotAreaDefinitionFactory CreateItem(IPlugin plugin)
        {
            if (plugin is IPlotAreaDefinitionFactory)
            {
                return plugin as IPlotAreaDefinitionFactory;
            }
            return null;
        }

        /// <summary>
        /// Tries each resolved factory in order and returns the first non-null definition; when
        /// none applies, it builds a PlotAreaModel2 with no view factory.
        /// </summary>
        public IPlotAreaDefinition2 _plotAreaDefinition(IDvDefinition definition, PlotAreaOption option, List<PlotOption2> plots, List<IPluginConfig> plugins, PluginCollection collection)
        {
            foreach (var entry in Resolve(plugins, collection))
            {
                IPlotAreaDefinition2 result = entry.item._buildPlotAreaDefinition(definition, option, plots);
                if (result != null)
                {
                    return result;
                }
            }
            return new PlotAreaModel2(definition, option, plots, null);
        }
    }
    /// <summary>
    /// Default plot-area definition that wraps the chart definition and plot-area option, creating
    /// views through an optional factory.
    /// </summary>
    internal class PlotAreaModel2 : ChartModelBase<IDvDefinition>, IPlotAreaDefinition2, IChartModel, IChartPluginHost, IAxisProvider, IPlotProvider, ILegendOptionPickPolicyProvider, IPaletteColorProviderHost, IValueColorProviderHost, ISymbolDefinitionProviderHost
    {
        private ILegendOptionPicker legendOptionPicker;
        protected readonly PlotViewFactory5<IPlotAreaDefinition2> viewFactory;
        private PlotAreaOption plotAreaOption;
        /// <summary>
        /// The option must be non-null because its axes are passed to the base constructor.
        /// </summary>
        public PlotAreaModel2(IDvDefinition definition, PlotAreaOption option, List<PlotOption2> plots, PlotViewFactory5<IPlotAreaDefinition2> viewFactory) : base(definition, plots, option.Axes)
        {
            _plotAreaOption = option;
            this.viewFactory = viewFactory;
        }

        public PlotAreaOption _plotAreaOption
        {
            get
            {
                return plotAreaOption;
            }
            private set
            {
                plotAreaOption = value;
            }
        }

        /// <summary>
        /// Without a view factory, which is the case for the registry's fallback model, a
        /// PlotAreaView is created directly.
        /// </summary>
        public IPlotView2 _createView(IChartView chartView, string name)
        {
            if (viewFactory != null)
            {
                return viewFactory(chartView, this, name);
            }
            return new PlotAreaView(chartView, this, name);
        }

        public override ISchema _findDataSchema(string name)
        {
            return definition._findDataSchema(name);
        }

        public override IChartConfig _getDvConfigOption()
        {
            return definition._dvConfigOption;
        }

        public override PlotAreaOption _getPlotAreaOption()
        {
            return _plotAreaOption;
        }

        /// <summary>
        /// The legend picker is built lazily around this model and then reused.
        /// </summary>
        public override ILegendOptionPicker _getLegendOptionPickPolicy()
        {
            if (legendOptionPicker == null)
            {
                legendOptionPicker = new LegendItemBuilder2(this);
            }
            return legendOptionPicker;
        }

    }
    /// <summary>
    /// Converts element views to plot-area interfaces only when the view's interface query accepts
    /// the matching name.
    /// </summary>
    internal class PlotAreaConverters
    {
        /// <summary>
        /// Returns null when the query rejects the name; if it accepts it, the as-cast still
        /// returns null for a view that does not implement the interface.
        /// </summary>
        public static IPlotAreaModel _toPlotAreaModel(IElementView view)
        {
            if (view.queryInterface("PlotAreaModel") == null)
            {
                return null;
            }
            return view as IPlotAreaModel;
        }

        public static IPlotView2 _toPlotAreaView(IElementView view)
        {
            if (view.queryInterface("PlotAreaView") == null)
            {
                return null;
            }
            return view as IPlotView2;
        }

    }
}
