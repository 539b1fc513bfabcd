/*
 * Builds and shows chart data labels. A registry resolves configured plugins and asks each one to
 * build a data-label definition. A DataLabelViewBase2 subclass wraps one such definition: useData
 * creates the per-label views from the owning plot, _layout positions them, and RenderContent
 * draws the ones the overlap check leaves visible. labelViews starts empty, so useData must run
 * before layout, rendering, hit testing or bounds have anything to work on. The text label view
 * resolves its overflow, alignment and style by layering point, label, plot and global settings.
 * The last class is a zoom and scroll control factory that creates nothing.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    using System.Collections.Generic;
    using GrapeCity.DataVisualization;
    using GrapeCity.DataVisualization.Chart;
    using GrapeCity.DataVisualization.Chart.CartesianChart;
    using GrapeCity.DataVisualization.Chart.Component.Visual;
    using GrapeCity.DataVisualization.Chart.Droplet.Component;
    using GrapeCity.DataVisualization.Chart.Modules;
    using GrapeCity.DataVisualization.Interactivity;
    using GrapeCity.DataVisualization.Options;

    /// <summary>
    /// Registry of data-label definition builders. It turns resolved plugins into label
    /// definitions, either one definition for a plot or a list of overlay definitions with no
    /// repeated scope.
    /// </summary>
    internal class DataLabelBuilders : PluginRegistryBase<IDataLabelDefinitionBuilder>
    {
        /// <summary>
        /// Shared instance, created on the first call to _builders and reused afterwards.
        /// </summary>
        private static DataLabelBuilders a;
        public const string _pluginType = "DataLabelPlugin";

        /// <summary>
        /// Synchronized on a static method locks on the type, so concurrent first calls cannot
        /// create two registries.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public static DataLabelBuilders _builders()
        {
            if (a == null)
            {
                // The registry starts with an empty builder list; builders reach it through the
                // plugin resolution of the base class.
                a = new DataLabelBuilders(new List<IDataLabelDefinitionBuilder>{}, TextResources.DecodeText("unbkbpswgx", 63710));
            }

            return a;
        }

        public DataLabelBuilders(List<IDataLabelDefinitionBuilder> a, string b): base(a, b)
        {
        }

        /// <summary>
        /// Accepts only plugins that implement IDataLabelDefinitionBuilder and returns null for any
        /// other plugin.
        /// </summary>
        protected override IDataLabelDefinitionBuilder CreateItem(IPlugin b)
        {
            if (b is IDataLabelDefinitionBuilder)
            {
                return b as IDataLabelDefinitionBuilder;
            }

            return null;
        }

        /// <summary>
        /// First match wins: plugins are asked in Resolve order and the first non-null definition
        /// is returned. For example, if plugin A returns null and plugin B returns a definition,
        /// B's result is returned and no later plugin is asked. The method returns null when no
        /// plugin builds one.
        /// </summary>
        public IDataLabelDefinition _dataLabelDefinition(IPlotDefinition2 a, DataLabelOptions2 b, List<IPluginConfig> c, PluginCollection d = null)
        {
            foreach (var f in Resolve(c, d))
            {
                IDataLabelDefinition g = f.item._buildDataLabelDefinition(a, b, f.option);
                if (g != null)
                {
                    return g;
                }
            }

            return null;
        }

        /// <summary>
        /// Collects overlay definitions from the plugins that answer this interface query. Each is
        /// built with null label options, so only the plugin's own option shapes it.
        /// </summary>
        public List<IDataLabelDefinition> _dataLabelOverlayDefinitionsByPlugin(IPlotDefinition2 a, List<IPluginConfig> b, PluginCollection c = null)
        {
            List<IDataLabelDefinition> d = new List<IDataLabelDefinition>();
            // Scopes already taken, kept in step with d; the first definition for a scope wins.
            List<string> e = new List<string>();
            foreach (var g in Resolve(b, c))
            {
                if (g.item.queryInterface(TextResources.DecodeText("gdegni", 63312)) != null)
                {
                    IDataLabelDefinition h = g.item._buildDataLabelDefinition(a, null, g.option);
                    if (h != null)
                    {
                        string i = h._getDataLabelOption().scope;
                        // A later definition whose scope is already present is dropped. For
                        // example, two plugins both yielding scope "s" give one entry, from the
                        // first plugin.
                        if (ArrayExtensions.indexOf(e, i) != -1)
                        {
                            continue;
                        }

                        ArrayExtensions.Push(d, new IDataLabelDefinition[] { h });
                        ArrayExtensions.Push(e, new string[] { i });
                    }
                }
            }

            return d;
        }

        /// <summary>
        /// Resolves plugins without a config list and tries every option in b against each plugin.
        /// The outer loop runs over plugins, so an earlier plugin claims a scope before a later one
        /// does. An empty b gives an empty list.
        /// </summary>
        public List<IDataLabelDefinition> _dataLabelOverlayDefinitionsByText(IPlotDefinition2 a, List<DataLabelOptions2> b, PluginCollection c = null)
        {
            List<IDataLabelDefinition> d = new List<IDataLabelDefinition>();
            List<string> e = new List<string>();
            foreach (var g in Resolve(null, c))
            {
                foreach (var h in b)
                {
                    IDataLabelDefinition i = g.item._buildDataLabelDefinition(a, h, g.option);
                    if (i != null)
                    {
                        string j = i._getDataLabelOption().scope;
                        if (ArrayExtensions.indexOf(e, j) != -1)
                        {
                            continue;
                        }

                        ArrayExtensions.Push(d, new IDataLabelDefinition[] { i });
                        ArrayExtensions.Push(e, new string[] { j });
                    }
                }
            }

            return d;
        }
    }

    /// <summary>
    /// Generic base for a plot's data-label layer. It holds one definition and the label views
    /// built from it, and handles overlap-aware rendering, hit testing, bounds and a cached id.
    /// </summary>
    internal abstract class DataLabelViewBase2<T0, T1, T2>: ChartElement3<T0>, IDataLabelView, IPlotAdditionView, IView, IInterfaceQuery, IIdentifiable, IElementView, IChartBinding, IBoundingRectProvider where T0: IPlotViewBase
        where T1: IDataLabelDefinition
        where T2: IOverlappable
    {
        /// <summary>
        /// Filled on the first GetId call and never recomputed afterwards.
        /// </summary>
        private string cachedId;
        protected readonly T1 definition;
        /// <summary>
        /// Replaced as a whole by useData; stays empty until then.
        /// </summary>
        protected List<T2> labelViews;
        protected abstract List<T2> CreateLabelViews();

        protected abstract void LayoutLabels(IRenderSurface p0, IRenderState p1);

        public DataLabelViewBase2(T0 a, T1 b): base(a)
        {
            definition = b;
            labelViews = new List<T2>{};
        }

        /// <summary>
        /// Labels render only when the render state asks for them. The overlap check must run
        /// before the loop, because it decides which labels report _getOverlap as true and are
        /// skipped.
        /// </summary>
        protected override void RenderContent(IRenderSurface a, IRenderState b)
        {
            if (b._renderLabel)
            {
                IntersectionChecker._checkOverlap(b, labelViews, _getOverlappingLabels());
                foreach (var d in labelViews)
                {
                    if (!d._getOverlap())
                    {
                        d._render(a, b);
                    }
                }
            }
        }

        /// <summary>
        /// Only answers for its own z level. Labels are tested in reverse order, so the last in the
        /// list wins when two labels overlap. Labels hidden by overlap are skipped, because they
        /// were never drawn.
        /// </summary>
        public override PlotElementInfo _hitTest(IPoint a, int b, IPredicate<PlotElementInfo> c)
        {
            if (_zLevel != b)
            {
                return null;
            }

            foreach (var e in ArrayExtensions.reverse(ArrayExtensions.concat(labelViews)))
            {
                if (e != null)
                {
                    if (!e._getOverlap())
                    {
                        PlotElementInfo f = e._hitTest(a, b, c);
                        if (f != null)
                        {
                            return f;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// The suffix joins the label scope with this definition's index in the owner's definition
        /// list, adds a fixed prefix and serializes the result. For example, scope "x" at index 2
        /// gives "x2" after the prefix. A definition missing from the list gives index -1.
        /// </summary>
        protected string BuildIdSuffix()
        {
            T0 a = Owner;
            T1 d = definition;
            string b = ObjectExtensions.toString(ArrayExtensions.indexOf(a._getDefinition()._dataLabelDefinitions(), _getDefinition()));
            string c = d._getDataLabelOption().scope + b;
            return PolygonHelper.SerializeValue(TextResources.DecodeText("hebggbbepEjsjmcwH`e{l", 63635) + c);
        }

        public IDataLabelDefinition _getDefinition()
        {
            return definition as IDataLabelDefinition;
        }

        public OverlappingLabels _getOverlappingLabels()
        {
            T1 a = definition;
            return a._getDataLabelOption().overlappingLabels;
        }

        public void _traverseLabelView<TContext>(IViewVisitor<IShapeView, TContext> a, TContext b) where TContext: IEventState
        {
            ViewArrayTraverser._traverseViewArray<IShapeView, T2, TContext>(a, labelViews, b);
        }

        public IPlotViewBase _getPlotView()
        {
            return Owner;
        }

        public OverlayDisplay _getOverlayDisplay()
        {
            return OverlayDisplay.Inherited;
        }

        public void _layout(IRenderSurface a, IRenderState b)
        {
            LayoutLabels(a, b);
        }

        public void useData()
        {
            labelViews = CreateLabelViews();
        }

        /// <summary>
        /// Returns the union of the bounding rectangles of visible labels that expose a
        /// bounding-rectangle provider. Returns null when no label contributes one.
        /// </summary>
        public virtual IRectangle _getBoundingRectangle()
        {
            List<IRectangle> a = new List<IRectangle>();
            foreach (var c in labelViews)
            {
                if (!c._isVisible())
                {
                    continue;
                }

                var d = c.queryInterface(TextResources.DecodeText("CC_bSmapW_P_`\\m", 63404)) as IBoundingRectProvider;
                if (d != null)
                {
                    ArrayExtensions.Push(a, new IRectangle[] { d._getBoundingRectangle() });
                }
            }

            if (a.Count > 0)
            {
                return RectangleUtil._unionOfRectangles(ArrayExtensions.toArray(a));
            }

            return null;
        }

        /// <summary>
        /// The id is the owner id plus BuildIdSuffix. It is cached, so later changes to the
        /// definition's index do not alter it.
        /// </summary>
        public string GetId()
        {
            if (cachedId == null)
            {
                DataLabelViewBase2<T0, T1, T2> c = this;
                T0 a = Owner;
                c.cachedId = a.GetId() + BuildIdSuffix();
            }

            return cachedId;
        }

        public IChartOption option
        {
            get
            {
                T1 a = definition;
                return a._getDataLabelOption();
            }
        }

        public GrapeCity.DataVisualization.Options.ElementType ElementType
        {
            get
            {
                return GrapeCity.DataVisualization.Options.ElementType.IAnnotationLabel;
            }
        }

        public IElementView parent
        {
            get
            {
                return Owner;
            }
        }

        /// <summary>
        /// Answers one query name with itself and another with a BoundedItem wrapper. Any other
        /// name gets null, and base.queryInterface is not consulted.
        /// </summary>
        public override IInterfaceQuery queryInterface(string a)
        {
            if (a == TextResources.DecodeText("IbnjSmukab\\k[izsu", 61868))
            {
                return this;
            }

            if (a == TextResources.DecodeText("KbbmUa[doh_rkuwy", 59872))
            {
                return BoundedItem.Pack(this);
            }

            return null;
        }
    }

    /// <summary>
    /// Data-label layer that makes one label view for each point view the owning plot passes
    /// through its filter.
    /// </summary>
    internal abstract class PointDataLabelViewBase<T0, T1, T2>: DataLabelViewBase2<T0, T1, T2>, IDataLabelView, IPlotAdditionView, IView, IInterfaceQuery, IIdentifiable, IElementView, IChartBinding, IBoundingRectProvider where T0: IPlotViewBase
        where T1: IDataLabelDefinition
        where T2: ILabelView
    {
        protected abstract T2 CreateLabelView(IChartPointView p0);

        public PointDataLabelViewBase(T0 a, T1 b): base(a, b)
        {
        }

        /// <summary>
        /// A null result from CreateLabelView skips that point. Each created label is also attached
        /// to its point through _dataLabelView, linking the two in both directions.
        /// </summary>
        protected override List<T2> CreateLabelViews()
        {
            List<T2> a = new List<T2>();
            T0 b = Owner;
            foreach (var d in b._filterPointViews())
            {
                T2 e = CreateLabelView(d);
                if (e != null)
                {
                    ArrayExtensions.Push(a, new T2[] { e });
                    d._dataLabelView(e);
                }
            }

            return a;
        }

        /// <summary>
        /// Layout is delegated to each label in turn; no overlap handling takes place here.
        /// </summary>
        protected override void LayoutLabels(IRenderSurface a, IRenderState b)
        {
            foreach (var d in labelViews)
            {
                d._layoutLabel(a, b);
            }
        }
    }

    /// <summary>
    /// Text data label bound to one chart point. It resolves text settings through a cascade, draws
    /// an optional connecting line and can rotate its text.
    /// </summary>
    internal abstract class TextDataLabelViewBase<T0>: ChartLabel<T0, DataLabelOptions2>, IPointLabelView, ILabelView, IOverlappable, IShapeView, IView, IInterfaceQuery, IElementView, IChartBinding, ILabelElement where T0: IChartPointView
    {
        /// <summary>
        /// Default style, built once by GetCachedStyle.
        /// </summary>
        private IStyle2 cachedStyle;
        protected readonly T0 pointView;

        public TextDataLabelViewBase(T0 a, ITextHolder b, DataLabelOptions2 c): base(a, b, c)
        {
            pointView = a;
        }

        /// <summary>
        /// An unset maxWidth is reported as 0.
        /// </summary>
        public double maxWidth
        {
            get
            {
                double? a = __option.maxWidth;
                if (a == null)
                {
                    return 0d;
                }

                return a.Value;
            }
        }

        /// <summary>
        /// Cascade: the point's own text style, then the label option, then the plot config, then
        /// the global config. The first non-null value wins. For example, an overflow set on the
        /// label option beats one set on the plot config. If none is set, the result is
        /// TextOverflow.None.
        /// </summary>
        protected override TextOverflow _textOverflow()
        {
            TextOverflow? a;
            T0 b = pointView;
            a = b.Text.textStyle.overflow;
            if (a == null)
            {
                a = __option.textStyle.overflow;
            }

            if (a == null)
            {
                b = pointView;
                a = b._getPlotView()._getDefinition()._plotConfigOption.textStyle.overflow;
            }

            if (a == null)
            {
                b = pointView;
                a = b._getPlotView()._getDefinition()._getDvConfigOption().textStyle.overflow;
            }

            return EnumHelpers._toNonNullEnum<TextOverflow>(a, TextOverflow.None);
        }

        /// <summary>
        /// Same cascade as _textOverflow, but the result may stay null when no level sets an
        /// alignment.
        /// </summary>
        protected override HAlign? GetTextHAlign()
        {
            HAlign? a;
            T0 b = pointView;
            a = b.Text.textStyle.alignment;
            if (a == null)
            {
                a = __option.textStyle.alignment;
            }

            if (a == null)
            {
                b = pointView;
                a = b._getPlotView()._getDefinition()._plotConfigOption.textStyle.alignment;
            }

            if (a == null)
            {
                b = pointView;
                a = b._getPlotView()._getDefinition()._getDvConfigOption().textStyle.alignment;
            }

            return a;
        }

        /// <summary>
        /// Starts from the cached default style and applies the text layers in order from the
        /// global config to the point text. Fill is reset to none before the fill layers are
        /// applied. After the default border, the stroke is set to the point color before the
        /// line-style layers are applied, with the label option's style applied last.
        /// </summary>
        protected override IStyle2 CreateStyle()
        {
            IStyle2 g = StyleBuilder._buildStyle(default(double?), null, default(double?), null, default(double?), null, default(bool?));
            StyleBuilder._applyAllStyle(g, GetCachedStyle());
            T0 c = pointView;
            ChartOptionConverter._applyTextStyleOption(g, c._getPlotView()._getDefinition()._getDvConfigOption().textStyle);
            c = pointView;
            ChartOptionConverter._applyTextStyleOption(g, c._getPlotView()._getDefinition()._plotConfigOption.textStyle);
            c = pointView;
            ChartOptionConverter._applyTextStyleOption(g, c._getTextOption().textStyle);
            c = pointView;
            ChartOptionConverter._applyTextStyleOption(g, c.Text.textStyle);
            StyleBuilder._applyFill(g, ChartColor.None());
            c = pointView;
            ChartOptionConverter._applyFillStyleFromStyleOption(g, c._getPlotView()._getDefinition()._getDvConfigOption().style);
            c = pointView;
            ChartOptionConverter._applyFillStyleFromStyleOption(g, c._getPlotView()._getDefinition()._getPlotAreaOption().style);
            c = pointView;
            ChartOptionConverter._applyFillStyleFromStyleOption(g, c._getTextOption().style);
            StyleBuilder._applyStyle(g, BorderStyles._defaultBorderStyle());
            StyleBuilder._applyStroke(g, CreateTextFormat());
            c = pointView;
            ChartOptionConverter._applyLineStyleFromStyleOption(g, c._getPlotView()._getDefinition()._getDvConfigOption().style);
            c = pointView;
            ChartOptionConverter._applyLineStyleFromStyleOption(g, c._getPlotView()._getDefinition()._getPlotAreaOption().style);
            ChartOptionConverter._applyLineStyleFromStyleOption(g, __option.style);
            return g;
        }

        /// <summary>
        /// The point color serves as the text-format color and as the fallback stroke for the
        /// connecting line.
        /// </summary>
        protected override IColor CreateTextFormat()
        {
            T0 a = pointView;
            return a._getPointColor();
        }

        protected IStyle2 GetCachedStyle()
        {
            if (cachedStyle == null)
            {
                cachedStyle = CreateDefaultStyle();
            }

            return cachedStyle;
        }

        /// <summary>
        /// Built with a fixed font size and fill; subclasses can override this to change the base
        /// that CreateStyle starts from.
        /// </summary>
        protected virtual IStyle2 CreateDefaultStyle()
        {
            IStyle2 f = StyleBuilder._buildStyle(default(double?), null, default(double?), null, default(double?), null, default(bool?));
            f.fontSize = TextResources.DecodeText("owlpf", 58909);
            f.textFill = TextResources.DecodeText("cjjkgm", 61070);
            return f;
        }

        /// <summary>
        /// Position defaults to Above when the option leaves it unset.
        /// </summary>
        public TextPosition _position()
        {
            return EnumHelpers._toNonNullEnum<TextPosition>(__option.position, TextPosition.Above);
        }

        /// <summary>
        /// Line position defaults to Closest when unset.
        /// </summary>
        public LinePosition _linePosition()
        {
            return EnumHelpers._toNonNullEnum<LinePosition>(__option.linePosition, LinePosition.Closest);
        }

        /// <summary>
        /// The connecting line is drawn before the text, so the text lies over it, and only when
        /// there is text.
        /// </summary>
        protected override void RenderContent(IRenderSurface a, IRenderState b)
        {
            if (__text != null)
            {
                RenderConnectingLine(a, b);
            }

            base.RenderContent(a, b);
        }

        /// <summary>
        /// Draws nothing unless connectingLineStyle is set and both endpoints exist. The transform
        /// is saved and restored around the drawing, so the line style does not affect later
        /// drawing.
        /// </summary>
        protected virtual void RenderConnectingLine(IRenderSurface a, IRenderState b)
        {
            ConnectingLinePoints c = new ConnectingLinePoints();
            if (__option.connectingLineStyle == null)
            {
                return;
            }

            c.Start = _startPoint;
            c.End = _endPoint;
            if (c.Start != null)
            {
                if (c.End != null)
                {
                    a.beginTransform();
                    ApplyConnectingLineStyle(a);
                    a.drawGroup(TextResources.DecodeText("}e}mmzsll", 62975), null, null, new RenderCallback(c.DrawLine));
                    a.restoreTransform();
                }
            }
        }

        /// <summary>
        /// When the style option supplies no stroke, the point color is used instead.
        /// </summary>
        protected void ApplyConnectingLineStyle(IRenderSurface a)
        {
            BackgroundStyle b = __option.connectingLineStyle;
            if (b != null)
            {
                IStyle2 c = StyleBuilder._buildStyle(default(double?), null, default(double?), null, default(double?), null, default(bool?));
                ChartOptionConverter._applyLineStyleFromStyleOption(c, b);
                if (c.stroke == null)
                {
                    c.stroke = CreateTextFormat();
                }

                StyleBuilder._applyStyle(a, c);
            }
        }

        public IChartPointView _getPointView()
        {
            return pointView;
        }

        /// <summary>
        /// When an angle is set and both endpoints exist, the text is rotated in radians about its
        /// rectangle's center. The end point then moves to where the segment from the start point
        /// to the rotated center first crosses an edge. With four corners the edges are 0-1, 1-2,
        /// 2-3 and 3-0, and the modulo wraps the last edge. If no edge intersects, _endPoint
        /// becomes null, and RenderConnectingLine then draws nothing.
        /// </summary>
        public override void _layout(IRenderSurface a, IRectangle b, IRenderState c)
        {
            base._layout(a, b, c);
            if (_startPoint != null)
            {
                if (_endPoint != null)
                {
                    double? d = __option.angle;
                    if (d.HasValue)
                    {
                        d = MathHelpers._degreeToRadian(d.Value);
                        _setTextAngle(d);
                        _setTextLocation(_textView()._getRectangle().center);
                        RotatedShape p = _rotatedRectangle();
                        List<IPoint> e = p.points;
                        IPoint f = p.center;
                        IPoint g = null;
                        for (int h = 0; h < e.Count; h += 1)
                        {
                            double i = (h + 1) % e.Count;
                            g = GeometryUtils.getSegmentsIntersection(ArrayExtensions.Get(e, h), ArrayExtensions.Get(e, i), _startPoint, f);
                            if (g != null)
                            {
                                break;
                            }
                        }

                        _endPoint = g;
                    }
                }
            }
        }

        /// <summary>
        /// Carries both endpoints into the render callback; DrawLine needs both to be non-null,
        /// which RenderConnectingLine checks before calling it.
        /// </summary>
        private sealed class ConnectingLinePoints
        {
            public IPoint Start;
            public IPoint End;

            internal void DrawLine(IRenderSurface c)
            {
                c.drawLine(Start.X, Start.Y, End.X, End.Y, null, null);
            }
        }
    }

    /// <summary>
    /// Returns null from every factory method, so no zoom buttons or scrollbar come from it, and
    /// dispose has nothing to release.
    /// </summary>
    internal class NullChartControlFactory: IZoomButtonFactory, IDisposableView
    {
        public IZoomButtons _createZoomButtons(IZoomController a, global::IZoomButtons b)
        {
            return null;
        }

        public IZoomButton _createZoomInButton(IZoomView a, IBackgroundStyle b)
        {
            return null;
        }

        public IZoomButton _createZoomOutButton(IZoomView a, IBackgroundStyle b)
        {
            return null;
        }

        public IZoomButton _createZoomResetButton(IZoomView a, IBackgroundStyle b)
        {
            return null;
        }

        public IScrollbar _createScrollbar(GrapeCity.DataVisualization.Chart.Orientation a, double b, double c, double d, double e)
        {
            return null;
        }

        public void dispose()
        {
        }
    }
}
