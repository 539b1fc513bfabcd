/*
 * Builds a linear color legend. Prepare scans the point views chosen by the data points policy and
 * widens the legend's __minimum and __maximum with each binding's aggregated values. Populate, for
 * one legend type, turns the gradient option into color stops and fits a linear scale over those
 * bounds, then applies the legend adopter. _getColorByPoint later maps a point's aggregate through
 * the legend's color scale.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class LinearColorLegendBuilder : LegendInitializerBase<LinearColorLegendModel, DataFieldBinding>
    {
        public LinearColorLegendBuilder(LinearColorLegendModel legend, List<DataFieldBinding> definitions) : base(legend, definitions)
        {
        }

        protected override void Prepare(IPlotView2 plotView)
        {
            List<IPluginConfig> plugins = plotView._getDefinition()._plotAreaOption.plugins;
            PluginCollection pluginCollection = plotView._getDefinition()._pluginCollection;
            List<IChartPointView> pointViews = LegendPolicyBuilders._defaultBuildInLegendDataPointsPolicyBuilders()._dataPointsPolicy(legend, plugins, pluginCollection)._getPointViews(plotView, legend);

            foreach (DataFieldBinding definition in definitions)
            {
                foreach (IChartPointView pointView in pointViews)
                {
                    // A point counts toward a binding only when its plot view belongs to that
                    // binding's plot definition.
                    if ((object) pointView._getPlotView()._getDefinition() != (object) definition._getPlotDefinition())
                    {
                        continue;
                    }

                    double? value = (double?) pointView._getAggregateValue(definition._getFieldDefinition()._dataField,
                        new GrapeCity.DataVisualization.Options.Aggregate?(definition._aggregate));
                    // Missing or NaN aggregates are skipped. The bounds are never reset here, so
                    // they only widen.
                    if (!value.HasValue || DoubleHelper.isNaN(value))
                    {
                        continue;
                    }

                    // Example: aggregates 4, 9 and 2 leave __maximum at 9 and __minimum at 2.
                    if (!legend.__maximum.HasValue || legend.__maximum < value)
                    {
                        legend.__maximum = value;
                    }

                    if (!legend.__minimum.HasValue || legend.__minimum > value)
                    {
                        legend.__minimum = value;
                    }
                }
            }
        }

        protected override void Populate(IPlotView2 plotView)
        {
            // Stops and the scale are set up only when LegendTypeChecker accepts the legend for
            // the type cast from ChartDataLoader.GetIntValue(0); the adopter is applied either
            // way.
            if (LegendTypeChecker._isType(legend,
                new GrapeCity.DataVisualization.Options.LegendType?(
                    (GrapeCity.DataVisualization.Options.LegendType) ChartDataLoader.GetIntValue(0))))
            {
                _applyColor(plotView);
            }

            ApplyLegendAdopter(plotView);
        }

        public void _applyColor(IPlotView2 plotView)
        {
            Gradient gradient = legend._getOption().gradient;
            if (!gradient.enabled)
            {
                return;
            }

            List<IColorStop> stops = new List<IColorStop>();
            List<string> palette = gradient.palette;
            if (palette != null && palette.Count > ChartDataLoader.GetIntValue(0))
            {
                // When the palette count equals ChartDataLoader.GetIntValue(1), the palette entry
                // at GetIntValue(0) gives both stops, at positions GetDoubleValue(0) and
                // GetDoubleValue(1).
                if (palette.Count == ChartDataLoader.GetIntValue(1))
                {
                    stops = new List<IColorStop>()
                    {
                        new ColorStop(ArrayExtensions.Get<string>(palette, ChartDataLoader.GetIntValue(0)), ChartDataLoader.GetDoubleValue(0)),
                        new ColorStop(ArrayExtensions.Get<string>(palette, ChartDataLoader.GetIntValue(0)), ChartDataLoader.GetDoubleValue(1))
                    };
                }
                else
                {
                    // Otherwise each palette color gets one stop, placed at its index divided by
                    // (Count - GetIntValue(1)).
                    for (int index = ChartDataLoader.GetIntValue(0); index < palette.Count; index += ChartDataLoader.GetIntValue(1))
                    {
                        IColorStop[] added = new IColorStop[ChartDataLoader.GetIntValue(1)];
                        added[ChartDataLoader.GetIntValue(0)] = new ColorStop(ArrayExtensions.Get<string>(palette, index), (double) index / (double) (palette.Count - ChartDataLoader.GetIntValue(1)));
                        ArrayExtensions.Push<IColorStop>(stops, added);
                    }
                }
            }
            else
            {
                // With no palette, each stop takes its color from GetFirstSolidColor, which may be
                // null.
                stops = new List<IColorStop>()
                {
                    new ColorStop(GetFirstSolidColor(plotView), ChartDataLoader.GetDoubleValue(0)),
                    new ColorStop(GetFirstSolidColor(plotView), ChartDataLoader.GetDoubleValue(1))
                };
            }

            UpdateScale(stops, gradient);
        }

        private string GetFirstSolidColor(IPlotView2 plotView)
        {
            IColorIterator iterator = GetColorIterator(plotView);
            // Colors that are not ChartColor are skipped. The loop returns the first ChartColor's
            // value, or null once the iterator yields null.
            IColor color = iterator.Next(ChartDataLoader.GetIntValue(1) != 0);
            while (color != null)
            {
                if ((object) color is ChartColor)
                {
                    return ((object) color as ChartColor).color;
                }

                color = iterator.Next(ChartDataLoader.GetIntValue(1) != 0);
            }

            return null;
        }

        private void UpdateScale(List<IColorStop> stops, Gradient gradient)
        {
            // The domain comes from the legend's current bounds, and a gradient unit, when set,
            // becomes the major unit.
            ILinearScale scale = new LinearScale(LinearAxisScalePolicy2._yLinearAxisScalePolicy, null);
            List<double> range = new List<double>()
            {
                ChartDataLoader.GetDoubleValue(0)
            };
            scale._setRange(range);
            scale._setDomain(new List<double?>()
            {
                legend.__minimum,
                legend.__maximum
            });

            double? unit = gradient.unit;
            if (unit.HasValue)
            {
                scale._setMajorUnit(gradient.unit);
            }

            // The stored bounds are replaced with the scale's nice values, so the legend shows the
            // rounded limits rather than the raw extremes.
            legend.__maximum = new double?(scale.niceMax());
            legend.__minimum = new double?(scale.niceMin());

            List<double> ticks = scale.ticks();
            legend.__ticks = ticks;
            // When the tick count equals ChartDataLoader.GetIntValue(1), only the lower domain
            // bound is set. With more ticks, the domain runs from the tick at GetIntValue(0) to
            // the last tick. The range is updated from the stops either way.
            if (ticks.Count == ChartDataLoader.GetIntValue(1))
            {
                IColorScale colorScale = legend._linearScale();
                colorScale._updateDomain(new double?(ArrayExtensions.Get<double>(ticks, ChartDataLoader.GetIntValue(0))), default(double?));
            }
            else if (ticks.Count > ChartDataLoader.GetIntValue(1))
            {
                legend._linearScale()._updateDomain(
                    new double?(ArrayExtensions.Get<double>(ticks, ChartDataLoader.GetIntValue(0))),
                    new double?(ArrayExtensions.Get<double>(ticks, ticks.Count - ChartDataLoader.GetIntValue(1))));
            }

            legend._linearScale()._updateRange(stops);
        }

        /// <summary>
        /// The point's aggregate for the binding at index ChartDataLoader.GetIntValue(0) is scaled
        /// through the legend's color scale. The result is null when that binding is not numeric or
        /// the aggregate has no value.
        /// </summary>
        public IColor _getColorByPoint(IChartPointView point)
        {
            if ((object) ArrayExtensions.Get<DataFieldBinding>(definitions, ChartDataLoader.GetIntValue(0)) is INumericFieldDefinition)
            {
                INumericFieldDefinition definition = (object) ArrayExtensions.Get<DataFieldBinding>(definitions, ChartDataLoader.GetIntValue(0)) as INumericFieldDefinition;
                double? value = (double?) point._getAggregateValue(definition._getFieldDefinition()._dataField,
                    new GrapeCity.DataVisualization.Options.Aggregate?(definition._aggregate));
                if (value.HasValue)
                {
                    return new ChartColor(legend._linearScale()._scaleValue(value.Value).color);
                }

                return null;
            }

            return null;
        }
    }
}
