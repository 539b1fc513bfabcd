/*
 * Builds and draws trendline overlays on cartesian plots. TrendlineOverlayView goes through every
 * group view and slices its series. It keeps a slice only when the owner is not a text group, the
 * slice passes the detail-key and value-field filters, and it has points. For each kept slice it
 * creates one item view, pairing the slice with a fit, forecast or moving-average model chosen by
 * the option type. Each item gets label text from the overlay's label template and a stroke from
 * the option style, the series color or a palette color. useData then initializes the items;
 * curve-fit items compute their x/y lists there, then recompute them and turn them into a shape at
 * layout, which they draw and hit-test.
 */
using System.Collections.Generic;
using System.Linq;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal abstract partial class TrendlineItemViewBase : OverlayElementBase<ITrendlineOverlay>, ITrendlineLabelView, IChartElement, IOverlayView2, IView, IInterfaceQuery, IHoverable, IIdentifiable, IConditionalFormattingHost, IElementView, IChartBinding, ISeriesNameOverlay, IOverlayItem
    {
        /// <summary>
        /// The series slice this item draws for; it is the source of the series name, stroke color
        /// and input data.
        /// </summary>
        private readonly SeriesSlice slice;    // slice
        /// <summary>
        /// Resolved label text; when it is non-null the item is shown in the legend.
        /// </summary>
        private string label;

        //Styling
        private readonly BaseColorProvider colorProvider;

        #region Computation result
        /// <summary>
        /// xs
        /// </summary>
        protected List<double> xValues;

        /// <summary>
        ///  ys
        /// </summary>
        protected List<double> yValues;
        #endregion
        public TrendlineItemViewBase(ITrendlineOverlay a, GroupView b, SeriesSlice c)
            : base(a, b)
        {
            slice = c;
            // Only a slice that has a series view sets the inherited series reference; otherwise
            // the base keeps its own value.
            if (c._seriesView() != null)
            {
                _series = c._seriesView();
            }
            colorProvider = new BaseColorProvider(a);
        }

        public override void _initializeStyle()
        {
            // Assigns a palette color to colorProvider, which GetStrokeColor falls back to for
            // labeled items or slices without a series view.
            colorProvider._applyPaletteColor();
        }

        public string seriesName
        {
            get
            {
                // Gives null when there is no slice, but "" when the slice has no detail key, so
                // callers can tell the two cases apart.
                if (slice != null)
                {
                    var detailKey = slice._detailKey();
                    // Concatenating with "" turns any detail key object into its string form.
                    return detailKey == null ? "" : detailKey + "";
                }
                return null;
            }
        }

        public override ElementType ElementType { get { return (ElementType)ChartDataLoader.GetIntValue(40); } }

        public SeriesSlice _slice() { return slice; }

        public string _label() { return label; }

        public void _setLabel(string a) { label = a; }

        /// <summary>
        /// An item with no label text (template absent) gets no legend entry.
        /// </summary>
        public override bool _hasLegend() { return label != null; }

        public ITrendlineOverlay _cartesianTrendlineOverlayView() { return Owner; }

        protected virtual ITrendlineData ExtractTrendlineData(SeriesSlice a)
        {
            // The trailing flags are false here; CurveFitItemView overrides this to pass true as
            // the last flag.
            return a == null ? null : TrendlineDataExtractor.extract(a, false, false);
        }

        public override void _render(IRenderSurface a, IRenderState b)
        {
            // Nothing is drawn during the label pass.
            if (!b._renderLabel)
            {
                // Style and the base drawing sit inside a saved transform, so the stroke style
                // does not leak to later elements.
                a.beginTransform();
                StyleBuilder._applyStyle(a, _getStyle());
                base._render(a, b);
                a.restoreTransform();
                // Runs after the transform is restored, so subclass overlay drawing sees the
                // surface as it was before this item's style was applied.
                RenderOverlay(a, b);
            }
        }

        protected virtual void RenderOverlay(IRenderSurface a, IRenderState b) { }

        public IStyle2 _getStyle()
        {
            // Clones the overlay's shared default style so edits here never change it for other
            // items; a new object is built on every call.
            var styleObj = ShapeStyleCloner._styleCloneMaker._cloneOf(_cartesianTrendlineOverlayView()._getDefaultStyle());
            // Settings from the trendline option's style override the defaults.
            ChartOptionConverter._applyStyleOption(styleObj, _cartesianTrendlineOverlayView()._trendlineOverlayDefinition()._getTrendlineOverlayOption().style);

            // Only an unset stroke gets the computed color, so an explicit option stroke wins.
            if (styleObj.stroke == null)
            {
                styleObj.stroke = GetStrokeColor();
            }
            // Data-point style is applied last, so it overrides both the defaults and the option
            // style.
            ChartOptionConverter._applyDataPointStyleOption(styleObj, internalStyleModel);

            return styleObj;
        }

        private IColor GetStrokeColor()
        {
            // Unlabeled items match their series color; labeled items take the palette color so
            // their legend entries can be told apart.
            if (slice._seriesView() != null && !_hasLegend())
            {
                var sr = slice._seriesView();
                if (sr != null)
                {
                    return sr.color;
                }
            }

            return colorProvider._baseColor;
        }

        public AnnotationLegendSymbol getSymbol()
        {
            var a = _getStyle();
            // Builds the legend symbol from the same merged style the line is drawn with, so both
            // look alike.
            return new AnnotationLegendSymbol(a.strokeWidth, a.strokeDasharray, a.stroke);
        }

        public List<double> GetXValues() { return xValues; }

        public List<double> GetYValues() { return yValues; }

        public override IInterfaceQuery queryInterface(string a)
        {
            // Answers the query with this item for its own token and defers every other token to
            // the base class.
            return a == InterfaceQueryTokens.m31d3aec5931c61b9a023787c ? this : base.queryInterface(a);
        }
    }

    internal class TrendlineOverlayView : OverlayViewBase<ICartesianPlotView, ITrendlineOverlayOwner>, ITrendlineOverlay, IOverlayView, IOverlayViewBase, IPlotAdditionView, IView, IInterfaceQuery, IIdentifiable, IElementView, IChartBinding, IOverlayContainer, IOverlayOptionHolder, IRangePolicyProvider
    {
        public TrendlineOverlayView(ICartesianPlotView a, ITrendlineOverlayOwner b)
            : base(a, b)
        {
        }

        public ITrendlineOverlayOwner _trendlineOverlayDefinition() { return definition; }

        /// <summary>
        /// Detail level value 0 is treated as the per-item level.
        /// </summary>
        private bool IsItemDetailLevel() { return (int)definition._getTrendlineOverlayOption().detailLevel == 0; }

        protected override IStyle2 CreateDefaultStyle() { return StyleBuilder._buildStrokeStyle(null, null, 1, null, null); }

        protected virtual bool ShouldInitializeItemStyles()
        {
            var opt = definition._getTrendlineOverlayOption();

            // An explicit stroke in the option makes palette colors pointless, so item styles are
            // left alone.
            if (opt.style != null && opt.style.stroke != null)
            {
                return false;
            }

            // At item detail level without a label, no items appear in the legend, so no palette
            // colors are assigned.
            if (IsItemDetailLevel() && opt.label == null)
            {
                return false;
            }

            return true;
        }

        public override void _initializeStyle()
        {
            // When this is false, items keep an unassigned palette color, and GetStrokeColor uses
            // the series color or the option stroke instead.
            if (ShouldInitializeItemStyles())
            {
                foreach (var e in _itemViews())
                {
                    e._initializeStyle();
                }
            }
        }

        protected virtual string BuildLabelText(SeriesSlice a)
        {
            var label = definition._getTrendlineOverlayOption().label;

            if (label == null)
            {
                return null;
            }

            // The label is a template: it is parsed, then evaluated against a resolver bound to
            // this slice's detail key, value field and the owner's string formatting.
            var engine = TemplateParser._defaultSyntaxEngine();
            var nodes = engine.parse(label);
            var substitute = new ChartTextResolver(this, a._detailKey(), a._valueField(), Owner._stringFormatting());

            var result = engine.evaluate(nodes, substitute, definition._getPlotDefinition()._plotConfigOption.plugins, definition._pluginCollection);
            // The evaluated text goes through ResolveLabelTokens and the pieces are joined back
            // with no separator.
            var tokens = ResolveLabelTokens(result);

            return tokens != null ? ArrayExtensions.Join(tokens, "") : label;
        }

        protected List<string> ResolveLabelTokens(string a)
        {
            // A null input yields an empty list rather than null.
            var tokens = new List<string>();

            if (a != null)
            {
                // Splits the evaluated text on a separator, then replaces each token with the
                // concatenated values of its parsed format blocks.
                tokens = StringExtensions.split(a, ed.hgf(166));
                for (var i = 0; i < tokens.Count; i++)
                {
                    var nodes = FormatToken._parse(ArrayExtensions.Get(tokens, i));
                    var text = "";

                    foreach (var block in nodes)
                    {
                        text += block.value;
                    }
                    ArrayExtensions.Set(tokens, i, text);
                }
            }

            return tokens;
        }

        protected virtual bool IsValueFieldMatch(SeriesSlice a, IValueEncoding b)
        {
            var opt = definition._getTrendlineOverlayOption();

            // With no field list, every slice matches.
            if (opt.field == null)
            {
                return true;
            }

            var valueField = a._valueField();

            // With a field list set, a slice must have a value field that appears in the list; a
            // slice without one is excluded.
            if (valueField != null)
            {
                return ArrayExtensions.indexOf(opt.field, valueField) >= 0;
            }

            return false;
        }

        protected bool IsDetailKeyIncluded(SeriesSlice a)
        {
            // Slices without a series view are not filtered by detail key.
            if (a._seriesView() != null)
            {
                var option = definition._getTrendlineOverlayOption();
                var plotDefinition = Owner._getDefinition();

                // Checks the option's detail keys against the series data model's detail value,
                // using the overlay detail-key plugin built from the plot's configured plugins.
                return OverlayDetailKeyPlugin._buildInOverlayDetailKeys()._overlayDetailKey(plotDefinition._plotConfigOption.plugins, plotDefinition._pluginCollection)._containsDetailKey(option.detailKey, a._seriesView()._getCartesianSeriesDataModel()._detailValue());
            }

            return true;
        }

        protected virtual void BuildOverlayItems(SeriesSlice a, GroupView b)
        {
            // Trendlines are not built for text group owners.
            if (Owner is ITextGroupView)
            {
                return;
            }

            if (!IsDetailKeyIncluded(a))
            {
                return;
            }
            // Filters run in order: owner kind, detail key, value field, then a non-empty point
            // list.
            var yd = b._getCartesianGroupView()._getCartesianGroupDataModel()._yValueDefinition();

            if (!IsValueFieldMatch(a, yd))
            {
                return;
            }

            if (a._pointViews().Count > 0)
            {
                var trendline = CreateTrendline(this, b, a, _trendlineOverlayDefinition()._getTrendlineOverlayOption());

                // Option types with no matching model produce null and are skipped, so they add no
                // item.
                if (trendline != null)
                {
                    // The label is set before the item is added, so _hasLegend and stroke
                    // selection already see it.
                    trendline._setLabel(BuildLabelText(a));
                    ArrayExtensions.Push(_itemViews(), trendline);
                }
            }
        }

        private ITrendlineLabelView CreateTrendline(ITrendlineOverlay a, GroupView b, SeriesSlice c, TrendlineOption d)
        {
            // Dispatches on the option type. The first six branches build TrendlineOverlay2 with
            // the option's forecast setting, and the last five build CurveFitItemView around an
            // indicator with no forecast.
            var type = d.type;

            if (type == syt.ia6d15c02c23c63c0a823ec21)
            {
                var option = d as LinearForecastOption;
                return new TrendlineOverlay2(a, b, c, CreateLinearForecastModel(option), option.forecast);
            }

            if (type == syt.i2050c54bdfb14c9fba70f358)
            {
                var option = d as ICartesianOverlay;
                return new TrendlineOverlay2(a, b, c, CreatePolynomialForecastModel(option), option.forecast);
            }

            if (type == syt.i27e7eed0fb0dd6ba3e933f2b)
            {
                var option = d as IRegressionTrendline;
                return new TrendlineOverlay2(a, b, c, CreateLinearFitModel(option), option.forecast);
            }

            if (type == syt.i0fc7541156d80131fd4e41e4)
            {
                var option = d as QuadraticFitOption;
                return new TrendlineOverlay2(a, b, c, CreateQuadraticFitModel(option), option.forecast);
            }

            if (type == syt.i41cf069f4b67e6a3438b91a7)
            {
                var option = d as AverageOption;
                return new TrendlineOverlay2(a, b, c, CreateAverageModel(option), option.forecast);
            }

            if (type == syt.i097c702c271b8aaf3f57e0c2)
            {
                var option = d as IPolynomialTrend;
                return new TrendlineOverlay2(a, b, c, CreatePolynomialFitModel(option), option.forecast);
            }

            if (type == syt.ibcda1818cfcea3d14b03f26c)
            {
                var option = d as IBandOverlayOption;
                return new CurveFitItemView(a, b, c, CreateWeightedAverageModel(option));
            }


            if (type == syt.ieabd6c44b2766a5a539e541f)
            {
                var option = d as IMovingTrendline;
                return new CurveFitItemView(a, b, c, CreateSimpleMovingAverage(option));
            }

            if (type == syt.i35b5d86925e710e4f4f2def7)
            {
                var option = d as CumulativeAverageOption;
                return new CurveFitItemView(a, b, c, CreateExponentialMovingAverage(option));
            }

            if (type == syt.i8ef8e59b8b5441f6cc7206d6)
            {
                var option = d as ExponentialAverageOption;
                return new CurveFitItemView(a, b, c, CreateExponentialAverageModel(option));
            }

            if (type == syt.i8552a04ad53d044b9041fca8)
            {
                var option = d as MovingAverageOption;
                return new CurveFitItemView(a, b, c, CreateMovingSumIndicator(option));
            }
            return null;
        }

        private MovingSumIndicator CreateMovingSumIndicator(MovingAverageOption a)
        {
            return new MovingSumIndicator(a.period);
        }

        private SimpleMovingAverage CreateSimpleMovingAverage(IMovingTrendline a)
        {
            return new SimpleMovingAverage(a.period);
        }

        private WeightedAverageModel CreateWeightedAverageModel(IBandOverlayOption a)
        {
            return new WeightedAverageModel(a.period);
        }

        private ExponentialAverageModel CreateExponentialAverageModel(ExponentialAverageOption a)
        {
            return new ExponentialAverageModel(a.period);
        }

        private ExponentialMovingAverage CreateExponentialMovingAverage(CumulativeAverageOption a)
        {
            return new ExponentialMovingAverage();
        }

        private AverageWithoutPeriodModel CreateAverageModel(AverageOption a)
        {
            return new AverageWithoutPeriodModel();
        }

        private LinearFitModel CreateLinearFitModel(IRegressionTrendline a)
        {
            return new LinearFitModel(a.intercept);
        }

        private LinearForecastModel CreateLinearForecastModel(LinearForecastOption a)
        {
            return new LinearForecastModel(a.intercept);
        }

        private PolynomialFitModel CreatePolynomialFitModel(IPolynomialTrend a)
        {
            // The fit model is given a null intercept, while the polynomial forecast factory
            // passes the option's intercept.
            return new PolynomialFitModel(a.order, null);
        }

        private PolynomialForecastModel CreatePolynomialForecastModel(ICartesianOverlay a)
        {
            return new PolynomialForecastModel(a.order, a.intercept);
        }

        private QuadraticFitModel CreateQuadraticFitModel(QuadraticFitOption a)
        {
            return new QuadraticFitModel();
        }

        protected virtual List<SeriesSlice> GetCartesianSlices(GroupView a)
        {
            // Slices the group's cartesian view at the option's detail level; each returned slice
            // may become one item.
            return new SeriesSlicer()._slice(a._getCartesianGroupView(), _trendlineOverlayDefinition()._getTrendlineOverlayOption().detailLevel, true);
        }

        public override void _buildOverlayItemViews()
        {
            // The base build runs first, then items for every slice of every group are appended.
            base._buildOverlayItemViews();

            foreach (var groupView in _getGroupViews())
            {
                foreach (var slc in GetCartesianSlices(groupView))
                {
                    BuildOverlayItems(slc, groupView);
                }
            }
        }

        /// <summary>
        /// Item views compute their data only here, after _buildOverlayItemViews has created them.
        /// </summary>
        public override void useData() { InitializeItemViews(); }

        private void InitializeItemViews()
        {
            foreach (var itemView in _itemViews())
            {
                itemView.initialize();
            }
        }
        #region DrawingContainer

        /// <summary>
        /// Copies the item list and maps each entry to its overlay item model; a new list is
        /// returned on each access.
        /// </summary>
        public List<IOverlayItem> overlayItems { get { return ArrayExtensions.slice(_itemViews()).Select(a => a._toOverlayItemModel()).ToList(); } }

        #endregion

        /// <summary>
        /// Supplies a range calculator built over this overlay, so trendline values can take part
        /// in axis range computation.
        /// </summary>
        public IRangeCalculator buildRangePolicy() { return new OverlayRangeProvider(this); }

        public override IInterfaceQuery queryInterface(string a)
        {
            // Answers the query with this overlay for its own token and defers every other token
            // to the base class.
            return a == InterfaceQueryTokens.m25d048904be32e2a5dea5466 ? this : base.queryInterface(a);
        }
    }

    internal class CurveFitItemView : TrendlineItemViewBase
    {
        /// <summary>
        /// Stays null until layout succeeds; render and hit testing do nothing while it is null.
        /// </summary>
        private IPolygonShape shape;
        private readonly IndicatorBase indicator;
        public CurveFitItemView(ITrendlineOverlay a, GroupView b, SeriesSlice c, IndicatorBase d)
            : base(a, b, c)
        {
            indicator = d;
        }

        public override void initialize()
        {
            base.initialize();
            // Computes the curve as soon as the item is initialized, so xValues and yValues are
            // ready before layout.
            ComputeCurve();
        }

        protected override ITrendlineData ExtractTrendlineData(SeriesSlice a)
        {
            return a == null ? null : TrendlineDataExtractor.extract(a, false, true);
        }

        private void ComputeCurve()
        {
            // An item built without an indicator keeps null values and is never laid out or drawn.
            var trendline = indicator;

            if (trendline == null)
            {
                return;
            }

            var entr = ExtractTrendlineData(_slice());

            if (entr == null)
            {
                return;
            }

            // The indicator gets the slice's x and y data as arrays and returns the fitted or
            // averaged points.
            var val = trendline.Calculate(ArrayExtensions.asArray<double>(entr.XValues), ArrayExtensions.asArray<double>(entr.YValues));

            // If either output list is null, any earlier values are kept.
            if (val.Xs != null && val.Ys != null)
            {
                xValues = val.Xs;
                yValues = val.Ys;
            }
        }

        protected override void LayoutContent(IRenderSurface a, IRenderState b)
        {
            // compute fitted curve
            if (xValues != null && yValues != null)
            {
                // Layout runs only if initialize produced values, then recomputes them and maps
                // them into a plot-space polyline through the host's cartesian group view.
                ComputeCurve();
                shape = PlotPointBuilder._visualize(ChartHost._getCartesianGroupView(), xValues, yValues, true);
            }
        }

        protected override void RenderContent(IRenderSurface a, IRenderState b)
        {
            if (HasShape())
            {
                // The shape's points are read twice and split into separate x and y coordinate
                // lists for drawLines.
                var xs = GeometryUtils._getShapePoints(shape).Select(p => p.X).ToList();
                var ys = GeometryUtils._getShapePoints(shape).Select(p => p.Y).ToList();

                a.drawLines(xs, ys, null, null);
            }
        }

        private bool HasShape() { return shape != null; }

        public override PlotElementInfo _hitTest(IPoint a, int b, IPredicate<PlotElementInfo> c)
        {
            // Only the z level being tested can match this item.
            if (_zLevel != b)
            {
                return null;
            }

            // A hit is when the point lies on the drawn stroke, not inside the shape's area.
            if (HasShape() && GeometryUtils._shapeStrokeContainsPoint(shape, a))
            {
                var hittest = new PlotElementInfo(a, this, this, (ElementType)ChartDataLoader.GetIntValue(26), null);

                // A caller's predicate can reject the hit, in which case null is returned.
                if (c != null && !c.predicate(hittest))
                {
                    return null;
                }

                return hittest;
            }

            return null;
        }
    }
}
