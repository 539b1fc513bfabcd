/*
 * Builds the trendline items drawn over a cartesian stock plot. Each group is split into slices by
 * an OhlcPointGrouper. For every slice whose value field passes IsValueFieldMatch and that has
 * enough points, the option type picks a regression, forecast or averaging model, which is wrapped
 * in a data view. That view's label is expanded through a TrendlineLabelContext before the view is
 * appended to the item views. All settings are read from the definition's trendline option.
 */
using System.Collections.Generic;
using System.Linq;
using GrapeCity.DataVisualization.TypeScript;
using GrapeCity.DataVisualization.Options;
using GrapeCity.ActiveReports;
using GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class TrendlineOverlayView2 : TrendlineOverlayView
    {
        public TrendlineOverlayView2(ICartesianPlotView plotView, ITrendlineOverlayOwner owner) : base(plotView, owner)
        {
        }

        protected override bool ShouldInitializeItemStyles()
        {
            // A stroke in the option's style decides the result on its own; with no style or no
            // stroke, the result depends only on whether a label template is set.
            TrendlineOption option = definition._getTrendlineOverlayOption();
            if (option.style != null)
            {
                if (option.style.stroke != null)
                {
                    return ChartDataLoader.GetIntValue(0) != 0;
                }
            }

            if (option.label == null)
            {
                return ChartDataLoader.GetIntValue(0) != 0;
            }

            return ChartDataLoader.GetIntValue(1) != 0;
        }

        protected override List<SeriesSlice> GetCartesianSlices(GroupView groupView)
        {
            // The cartesian group view is sliced with a detail level and a flag taken from the
            // loaded constants.
            return new OhlcPointGrouper()._slice(groupView._getCartesianGroupView(), (DetailLevel)ChartDataLoader.GetIntValue(0), ChartDataLoader.GetIntValue(1) != 0);
        }

        protected override void BuildOverlayItems(SeriesSlice slice, GroupView groupView)
        {
            // The y value definition of the group's data model is what IsValueFieldMatch checks
            // the slice's field against when the option names no fields.
            IValueEncoding valueEncoding = groupView._getCartesianGroupView()._getCartesianGroupDataModel()._yValueDefinition();
            if (!IsValueFieldMatch(slice, valueEncoding))
            {
                return;
            }

            // A slice whose point count does not exceed the loaded threshold gets no trendline.
            if (slice._pointViews().Count > ChartDataLoader.GetIntValue(0))
            {
                ITrendlineLabelView labelView = CreateItemView(this, groupView, slice, _trendlineOverlayDefinition()._getTrendlineOverlayOption());
                // A null view means the option type matched no known model, and nothing is added
                // for this slice.
                if (labelView != null)
                {
                    labelView._setLabel(BuildLabelText(slice));
                    ArrayExtensions.Push(_itemViews(), new IChartElement[] { labelView });
                }
            }
        }

        /// <summary>
        /// Compares the option type with resource names in a fixed order and takes the first match.
        /// Fit, forecast and plain-average types become TrendlineDataView objects that also carry
        /// the option's forecast setting. The period-based averages, the moving sum and the
        /// exponential kinds become CartesianTrendlineDataView objects that carry no forecast
        /// setting. An unknown type returns null.
        /// </summary>
        private ITrendlineLabelView CreateItemView(TrendlineOverlayView2 view, GroupView groupView, SeriesSlice slice, TrendlineOption option)
        {
            string optionType = option.type;
            if (optionType == TextResources.DecodeText("", 61798))
            {
                TrendlineDataView linearForecastView = new TrendlineDataView(view, groupView, slice, CreateLinearForecastModel(option as LinearForecastOption), (option as LinearForecastOption).forecast);
                return linearForecastView;
            }
            else if (optionType == TextResources.DecodeText("", 59211))
            {
                return new TrendlineDataView(view, groupView, slice, CreatePolynomialForecastModel(option as ICartesianOverlay), (option as ICartesianOverlay).forecast);
            }
            else if (optionType == TextResources.DecodeText("", 59011))
            {
                TrendlineDataView linearFitView = new TrendlineDataView(view, groupView, slice, CreateLinearFitModel(option as IRegressionTrendline), (option as IRegressionTrendline).forecast);
                return linearFitView;
            }
            else if (optionType == TextResources.DecodeText("", 61077))
            {
                return new TrendlineDataView(view, groupView, slice, CreateQuadraticFitModel(option as QuadraticFitOption), (option as QuadraticFitOption).forecast);
            }
            else if (optionType == TextResources.DecodeText("", 60529))
            {
                TrendlineDataView averageView = new TrendlineDataView(view, groupView, slice, CreateAverageModel(option as AverageOption), (option as AverageOption).forecast);
                return averageView;
            }
            else if (optionType == TextResources.DecodeText("", 60301))
            {
                return new TrendlineDataView(view, groupView, slice, CreatePolynomialFitModel(option as IPolynomialTrend), (option as IPolynomialTrend).forecast);
            }
            else if (optionType == TextResources.DecodeText("", 62587))
            {
                return new CartesianTrendlineDataView(view, groupView, slice, CreateWeightedAverageModel(option as IBandOverlayOption));
            }
            else if (optionType == TextResources.DecodeText("", 60524))
            {
                return new CartesianTrendlineDataView(view, groupView, slice, CreateSimpleMovingAverage(option as IMovingTrendline));
            }
            else if (optionType == TextResources.DecodeText("", 60381))
            {
                return new CartesianTrendlineDataView(view, groupView, slice, CreateExponentialMovingAverage(option as CumulativeAverageOption));
            }
            else if (optionType == TextResources.DecodeText("", 62317))
            {
                return new CartesianTrendlineDataView(view, groupView, slice, CreateExponentialAverageModel(option as ExponentialAverageOption));
            }
            else if (optionType == TextResources.DecodeText("", 61139))
            {
                return new CartesianTrendlineDataView(view, groupView, slice, CreateMovingSum(option as MovingAverageOption));
            }

            return null;
        }

        /// <summary>
        /// Each factory below copies from the option only the settings its model needs: the period
        /// for windowed models, the intercept for linear ones and the order for polynomials. The
        /// exponential moving average, plain average and quadratic fit models take no settings at
        /// all.
        /// </summary>
        private MovingSumIndicator CreateMovingSum(MovingAverageOption option)
        {
            return new MovingSumIndicator(option.period);
        }

        private SimpleMovingAverage CreateSimpleMovingAverage(IMovingTrendline option)
        {
            return new SimpleMovingAverage(option.period);
        }

        private WeightedAverageModel CreateWeightedAverageModel(IBandOverlayOption option)
        {
            return new WeightedAverageModel(option.period);
        }

        private ExponentialAverageModel CreateExponentialAverageModel(ExponentialAverageOption option)
        {
            return new ExponentialAverageModel(option.period);
        }

        private ExponentialMovingAverage CreateExponentialMovingAverage(CumulativeAverageOption option)
        {
            return new ExponentialMovingAverage();
        }

        private AverageWithoutPeriodModel CreateAverageModel(AverageOption option)
        {
            return new AverageWithoutPeriodModel();
        }

        private LinearFitModel CreateLinearFitModel(IRegressionTrendline option)
        {
            return new LinearFitModel(option.intercept);
        }

        private LinearForecastModel CreateLinearForecastModel(LinearForecastOption option)
        {
            return new LinearForecastModel(option.intercept);
        }

        private PolynomialFitModel CreatePolynomialFitModel(IPolynomialTrend option)
        {
            // The fit model gets the order as a nullable double and no intercept; the forecast
            // version below also passes the option's intercept.
            return new PolynomialFitModel(new double?((double)option.order), default(double?));
        }

        private PolynomialForecastModel CreatePolynomialForecastModel(ICartesianOverlay option)
        {
            return new PolynomialForecastModel(new double?(option.order), option.intercept);
        }

        private QuadraticFitModel CreateQuadraticFitModel(QuadraticFitOption option)
        {
            return new QuadraticFitModel();
        }

        /// <summary>
        /// Decides whether a slice gets a trendline. A slice with no value field returns the flag
        /// from loaded constant 0. When the option lists fields, the slice field's index in that
        /// list decides. When it lists none, a field matching the pattern returns the flag from
        /// constant 1; otherwise the field's index among the stock field names the encoding defines
        /// decides.
        /// </summary>
        protected override bool IsValueFieldMatch(SeriesSlice slice, IValueEncoding valueEncoding)
        {
            string valueField = slice._valueField();
            TrendlineOption option = definition._getTrendlineOverlayOption();
            if (valueField != null)
            {
                if (option.@field == null)
                {
                    if (MatchesFieldPattern(valueField))
                    {
                        return ChartDataLoader.GetIntValue(1) != 0;
                    }

                    // The encoding is read as stock field definitions, so only the fields it
                    // actually defines are candidates here.
                    return (ArrayExtensions.indexOf<string>(GetStockFieldNames(valueEncoding as IStockFieldDefinitions), valueField) < ChartDataLoader.GetIntValue(0) ? 1 : 0) == ChartDataLoader.GetIntValue(0);
                }

                return (ArrayExtensions.indexOf<string>(option.@field, valueField) < ChartDataLoader.GetIntValue(0) ? 1 : 0) == ChartDataLoader.GetIntValue(0);
            }

            return ChartDataLoader.GetIntValue(0) != 0;
        }

        private bool MatchesFieldPattern(string valueField)
        {
            // The pattern is built from a resource string with an empty flag set and tested
            // against the field name.
            if (new PatternMatcher(TextResources.DecodeText("", 60547), "").test(valueField))
            {
                return ChartDataLoader.GetIntValue(1) != 0;
            }

            return ChartDataLoader.GetIntValue(0) != 0;
        }

        /// <summary>
        /// Names are added in high, low, open, close order, and only for definitions that exist.
        /// For example, an encoding that defines only open and close yields just those two names,
        /// in that order.
        /// </summary>
        private List<string> GetStockFieldNames(IStockFieldDefinitions fields)
        {
            List<string> names = new List<string>();
            if (fields._highFieldDefinition != null)
            {
                ArrayExtensions.Push(names, new string[] { TextResources.DecodeText("", 61894) });
            }

            if (fields._lowFieldDefinition != null)
            {
                ArrayExtensions.Push(names, new string[] { TextResources.DecodeText("", 57500) });
            }

            if (fields._openFieldDefinition != null)
            {
                ArrayExtensions.Push(names, new string[] { TextResources.DecodeText("", 60836) });
            }

            if (fields._closeFieldDefinition != null)
            {
                ArrayExtensions.Push(names, new string[] { TextResources.DecodeText("", 60564) });
            }

            return names;
        }

        /// <summary>
        /// Expands the option's label template for one slice, and a null label gives no label.
        /// Otherwise the default engine parses the template and evaluates it against a
        /// TrendlineLabelContext built from this view, the slice's value field and the owner's
        /// formatter. The plot's configured plugins and plugin collection are passed in as well.
        /// The result is split by ResolveLabelTokens and rejoined with no separator; if that gives
        /// null, the raw template is returned unexpanded.
        /// </summary>
        protected override string BuildLabelText(SeriesSlice slice)
        {
            string label = definition._getTrendlineOverlayOption().label;
            if (label == null)
            {
                return null;
            }

            TemplateParser parser = TemplateParser._defaultSyntaxEngine();
            ITemplateExpression expression = parser.parse(label);
            TrendlineLabelContext context = new TrendlineLabelContext(this, slice._valueField(), Owner._stringFormatting());
            List<IPluginConfig> plugins = Owner._getDefinition()._plotConfigOption.plugins;
            string text = parser.evaluate(expression, context, plugins, Owner._getDefinition()._pluginCollection);
            List<string> tokens = ResolveLabelTokens(text);
            if (tokens != null)
            {
                return ArrayExtensions.Join(tokens, "");
            }

            return label;
        }
    }
}
