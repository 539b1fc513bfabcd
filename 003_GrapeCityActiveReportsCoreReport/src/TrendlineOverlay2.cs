/*
 * Fits a regression to one series slice and turns it into a drawable trendline with an optional
 * equation and R² label. initialize calls _prepareTrendline, which fits the model and sorts the x
 * values. It then evaluates the formula, widens the range by the forecast periods and the axis
 * domains, and stores xValues/yValues. LayoutContent later densifies those values and builds the
 * polyline shape. RenderContent, RenderOverlay and _hitTest all act only on that shape, so nothing
 * draws or hits before a layout with a non-null formula.
 */
using System;
using System.Collections.Generic;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class TrendlineOverlay2 : TrendlineItemViewBase
    {
        /// <summary>
        /// Built in LayoutContent; stays null until a layout runs with a fitted formula, which
        /// disables drawing, labels and hit testing.
        /// </summary>
        private IPolygonShape shape;
        private readonly TrendlineModelParam modelParam;
        private readonly IForecastOption forecastOption;
        /// <summary>
        /// Set only when fitting yields a function; null means no trendline is laid out or
        /// labelled.
        /// </summary>
        private ITrendlineFormula formula;
        /// <summary>
        /// Fit quality shown in the label; if null, CreateLabelView returns no label at all.
        /// </summary>
        private ConstantRegression rSquare;

        public TrendlineOverlay2(ITrendlineOverlay overlay, GroupView groupView, SeriesSlice slice, TrendlineModelParam modelParam, IForecastOption forecastOption) : base(overlay, groupView, slice)
        {
            this.modelParam = modelParam;
            this.forecastOption = forecastOption;
        }

        public override void initialize()
        {
            base.initialize();
            _prepareTrendline();
        }

        /// <summary>
        /// Any early return leaves xValues and yValues as the base class set them. Steps must run
        /// in order: fit, then map and sort x, then evaluate, forecast, axis extension and
        /// interpolation.
        /// </summary>
        public void _prepareTrendline()
        {
            TrendlineModelParam model = modelParam;
            if (model == null) return;
            ITrendlineData data = ExtractTrendlineData(_slice());
            if (data == null) return;
            List<double?> xs = data.XValues;
            List<double?> ys = data.YValues;
            model._fit(xs, ys);
            formula = model._getFunction();
            if (formula == null) return;

            // Missing x values are replaced by a loader-supplied value rather than dropped, so
            // sortedXs keeps one entry per data point. Sorting copies, not xs, because the fit
            // above already used the original order.
            List<double> sortedXs = ArrayExtensions.Map<double, double?>(xs, x => x.HasValue ? x.Value : ChartDataLoader.GetDoubleValue(0));
            rSquare = model._getRSquare();
            ArrayExtensions.Sort<double>(sortedXs, (x, y) => x - y);

            // Each sorted x is evaluated on the fitted formula, giving fittedYs index-aligned with
            // sortedXs.
            List<double> fittedYs = ArrayExtensions.Map<double, double>(sortedXs, EvaluateAt);
            // Forecast runs before axis extension, so the domain checks compare against the
            // already widened ends.
            ApplyForecast(formula, sortedXs, fittedYs);
            ExtendToAxisDomain(formula, sortedXs, fittedYs);

            var interpolator = new LogBaseInterpolator(formula, ChartDataLoader.GetDoubleValue(54), GetXAxisLogBase());
            IPointSeries series = interpolator.interpolate(sortedXs, fittedYs);
            xValues = series.Xs;
            yValues = series.Ys;
        }

        /// <summary>
        /// For each group, prepends a point at the x-domain minimum if it lies left of the current
        /// first x, and appends one at the maximum if it lies right of the last. With ends -1..4
        /// and domain -3..6, points at -3 and 6 are added. Each later group compares against the
        /// ends as already extended.
        /// </summary>
        private void ExtendToAxisDomain(ITrendlineFormula trend, List<double> xs, List<double> ys)
        {
            foreach (ICartesianGroupDataModel group in _cartesianTrendlineOverlayView()._getCartesianPlotView()._getCartesianPlotDataModel()._groups())
            {
                IScaleRange domain = DomainCalculator._calculateDomain(group._x());
                double? min = domain.MinValue;
                double? max = domain.MaxValue;

                if (min.HasValue && min.Value < ArrayExtensions.Get<double>(xs, 0))
                {
                    IPoint first = CreatePoint(trend, min.Value);
                    if (first != null)
                    {
                        ArrayExtensions.unshift<double>(xs, new double[] { first.X });
                        ArrayExtensions.unshift<double>(ys, new double[] { first.Y });
                    }
                }

                if (max.HasValue && max.Value > ArrayExtensions.Get<double>(xs, xs.Count - 1))
                {
                    IPoint last = CreatePoint(trend, max.Value);
                    if (last != null)
                    {
                        ArrayExtensions.Push<double>(xs, new double[] { last.X });
                        ArrayExtensions.Push<double>(ys, new double[] { last.Y });
                    }
                }
            }
        }

        /// <summary>
        /// Always adds one point before and one after, even when a period is zero, which then
        /// repeats the end x. Example: xs [1,2,3], backwardPeriod 2, forwardPeriod 1 gives
        /// [-1,1,2,3,4].
        /// </summary>
        private void ApplyForecast(ITrendlineFormula trend, List<double> xs, List<double> ys)
        {
            double start = ArrayExtensions.Get<double>(xs, 0) - forecastOption.backwardPeriod;
            double end = ArrayExtensions.Get<double>(xs, xs.Count - 1) + forecastOption.forwardPeriod;

            IPoint point = CreatePoint(trend, start);
            if (point != null)
            {
                ArrayExtensions.unshift<double>(xs, new double[] { point.X });
                ArrayExtensions.unshift<double>(ys, new double[] { point.Y });
            }

            point = CreatePoint(trend, end);
            if (point != null)
            {
                ArrayExtensions.Push<double>(xs, new double[] { point.X });
                ArrayExtensions.Push<double>(ys, new double[] { point.Y });
            }
        }

        /// <summary>
        /// Returns null when the formula has no value at x, so callers skip that end instead of
        /// inserting a gap.
        /// </summary>
        private IPoint CreatePoint(ITrendlineFormula trend, double x)
        {
            // Logarithmic and power fits are raised to a loader-supplied lower bound before
            // evaluation. An extended end point may then sit at that bound rather than at the
            // requested x.
            if (trend is LogarithmicTrend || trend is PowerRegression)
            {
                double minimum = ChartDataLoader.GetDoubleValue(52);
                x = MathHelper.max(x, minimum);
            }
            double? y = trend.Evaluate(new double?(x));
            if (!y.HasValue)
            {
                return null;
            }
            return new Point2D(x, y.Value);
        }

        /// <summary>
        /// Replaces xValues/yValues with the interpolated series at the configured density. A
        /// repeated layout therefore starts from the previous output.
        /// </summary>
        protected override void LayoutContent(IRenderSurface surface, IRenderState state)
        {
            if (formula != null)
            {
                var interpolator = new ValueInterpolator(formula, ChartHost._getCartesianGroupView(), _cartesianTrendlineOverlayView()._trendlineOverlayDefinition()._getTrendlineOverlayOption().density);
                IPointSeries series = interpolator.interpolate(xValues, yValues);
                xValues = series.Xs;
                yValues = series.Ys;
                shape = PlotPointBuilder._visualize(ChartHost._getCartesianGroupView(), series.Xs, series.Ys, default(bool?));
            }
        }

        /// <summary>
        /// Draws the shape's own points as one polyline, so what is drawn matches what _hitTest
        /// checks.
        /// </summary>
        protected override void RenderContent(IRenderSurface surface, IRenderState state)
        {
            if (HasDrawableShape())
            {
                List<double> xs = ArrayExtensions.Map<double, IPoint>(GeometryUtils._getShapePoints(shape), p => p.X);
                List<double> ys = ArrayExtensions.Map<double, IPoint>(GeometryUtils._getShapePoints(shape), p => p.Y);
                surface.drawLines(xs, ys, null, null);
            }
        }

        public AttachmentAgentManager _getAttachmentAgentManager()
        {
            return new AttachmentAgentManager(new AttachmentAgent[] { new PointAttachmentProvider(ChartHost._getCartesianGroupView()) });
        }

        /// <summary>
        /// The label is laid out against both the shape points and the data-space values, then
        /// rendered in the same pass.
        /// </summary>
        protected override void RenderOverlay(IRenderSurface surface, IRenderState state)
        {
            if (HasDrawableShape())
            {
                ITrendlineView labelView = CreateLabelView();
                if (labelView != null)
                {
                    labelView._layout(surface, GeometryUtils._getShapePoints(shape), xValues, yValues);
                    labelView._render(surface, state);
                }
            }
        }

        /// <summary>
        /// Expressions are added equation first, then R², as the text options enable them; both may
        /// be absent. A view built by a plugin takes precedence, with the built-in overlay item as
        /// fallback.
        /// </summary>
        private ITrendlineView CreateLabelView()
        {
            if (formula == null || rSquare == null)
            {
                return null;
            }

            var expressions = new List<MathExpression>();
            if (_cartesianTrendlineOverlayView()._trendlineOverlayDefinition()._getTrendlineOverlayOption().text.equation)
            {
                ArrayExtensions.Push<MathExpression>(expressions, new MathExpression[] { formula.expression() });
            }
            if (_cartesianTrendlineOverlayView()._trendlineOverlayDefinition()._getTrendlineOverlayOption().text.rSquaredValue)
            {
                ArrayExtensions.Push<MathExpression>(expressions, new MathExpression[] { rSquare.expression() });
            }

            IPositioned text = _cartesianTrendlineOverlayView()._trendlineOverlayDefinition()._getTrendlineOverlayOption().text;
            PluginCollection pluginCollection = Owner._getCartesianPlotView()._getDefinition()._pluginCollection;
            List<IPluginConfig> plugins = Owner._getCartesianPlotView()._getDefinition()._plotConfigOption.plugins;
            ITrendlineView view = OverlayTrendlineExpressionPlugins._defaultBuildInOverlayTrendlineExpressionPlugins()._overlayTrendlineExpression(this, expressions, text, plugins, pluginCollection);
            if (view != null)
            {
                return view;
            }
            return new CartesianFunctionalTrendlineOverlayItem(this, expressions, text);
        }

        /// <summary>
        /// Returns null for a non-log x axis, which the interpolator receives as is.
        /// </summary>
        private double? GetXAxisLogBase()
        {
            IAxisView axisView = ChartHost._getCartesianGroupView()._xAxisView();
            if (LogAxisHelper._isLogAxis(axisView))
            {
                return LogAxisHelper._getLogBase(axisView);
            }
            return null;
        }

        /// <summary>
        /// At least two points are needed to form a line segment.
        /// </summary>
        private bool HasDrawableShape()
        {
            if (shape != null)
            {
                return GeometryUtils._getShapePoints(shape).Count > 1;
            }
            return false;
        }

        /// <summary>
        /// Only answers for its own z level. A hit on the stroke yields an element info that the
        /// optional filter can still reject.
        /// </summary>
        public override PlotElementInfo _hitTest(IPoint point, int zLevel, IPredicate<PlotElementInfo> filter)
        {
            if (_zLevel != zLevel)
            {
                return null;
            }
            if (HasDrawableShape() && GeometryUtils._shapeStrokeContainsPoint(shape, point))
            {
                var info = new PlotElementInfo(point, this, this, (ElementType)ChartDataLoader.GetIntValue(26), null);
                if (filter != null && !filter.predicate(info))
                {
                    return null;
                }
                return info;
            }
            return null;
        }

        /// <summary>
        /// Requires the formula to yield a value at x; a null result throws from .Value.
        /// </summary>
        private double EvaluateAt(double x)
        {
            return formula.Evaluate(new double?(x)).Value;
        }
    }
}
