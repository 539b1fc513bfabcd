/*
 * Keeps a numeric, linear legend in step with the chart's data. InitializeLegend scans the
 * legend's data points and widens the legend's shared __minimum and __maximum to cover each
 * aggregated value. UpdateLegend then, for gradient legends only, builds color stops from the
 * gradient palette and fits a linear scale over that min/max range. It always finishes by calling
 * ApplyLegendAdopter. The min/max must be gathered before the update, because UpdateScale builds
 * its domain from them.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class LinearLegendUpdater : DataModelUpdater<ChartDefinitionContext, INumericFieldDefinition>
    {
        public LinearLegendUpdater(ChartDefinitionContext context, INumericFieldDefinition field) : base(context, field)
        {
        }

        protected override void InitializeLegend(IPlotView2 plotView)
        {
            // The bounds are not reset here, so any values already in __minimum and __maximum are
            // widened, not replaced.
            double? current = default;
            var plugins = plotView._getDefinition()._plotAreaOption.plugins;
            var pluginCollection = plotView._getDefinition()._pluginCollection;
            foreach (var pointView in LegendPolicyBuilders._defaultBuildInLegendDataPointsPolicyBuilders()._dataPointsPolicy(_legend, plugins, pluginCollection)._getPointViews(plotView, _legend))
            {
                var value = (double?)(pointView._getAggregateValue(_definition._getFieldDefinition()._dataField, _definition._aggregate));
                // Null and NaN aggregates are ignored; if every value is missing, both bounds keep
                // their previous values, which may be null.
                if (value != null && !DoubleHelper.isNaN(value))
                {
                    var maximum = _legend.__maximum;
                    if (maximum == null || maximum < (current = value))
                    {
                        _legend.__maximum = value;
                    }

                    // current is reloaded with the minimum here, so the value assigned during the
                    // maximum test is not used afterwards.
                    current = _legend.__minimum;
                    if (current == null || current > value)
                    {
                        _legend.__minimum = value;
                    }
                }
            }
        }
        protected override void UpdateLegend(IPlotView2 plotView)
        {
            if (LegendTypeChecker._isType(_legend, GrapeCity.DataVisualization.Options.LegendType.Gradient))
            {
                UpdateGradient(plotView);
            }

            ApplyLegendAdopter(plotView);
        }

        private void UpdateGradient(IPlotView2 plotView)
        {
            var gradient = _legend._getOption().gradient;
            // A disabled gradient leaves the scale, ticks and bounds untouched.
            if (!gradient.enabled)
            {
                return;
            }

            var stops = new System.Collections.Generic.List<IColorStop>();
            var palette = gradient.palette;
            if (palette != null && palette.Count > 0)
            {
                if (palette.Count == 1)
                {
                    stops = new System.Collections.Generic.List<IColorStop>(){new ColorStop(palette[0], 0),new ColorStop(palette[0], 1)};
                }
                else
                {
                    // Stops are spread evenly across 0 to 1; with three colors the offsets are
                    // 0/2, 1/2 and 2/2, that is 0, 0.5 and 1.
                    for (var index = 0; index < palette.Count; index++)
                    {
                        stops.Add(new ColorStop(palette[index], (double)index / ((double)palette.Count - 1)));
                    }
                }
            }
            else
            {
                // With no palette, a single color fills the bar as two stops at 0 and 1, so the
                // gradient appears solid.
                stops = new System.Collections.Generic.List<IColorStop>(){new ColorStop(GetFallbackColor(plotView), 0), new ColorStop(GetFallbackColor(plotView), 1)};
            }

            UpdateScale(stops, gradient);
        }

        /// <summary>
        /// Walks the color iterator and returns the first ChartColor entry, skipping entries of any
        /// other type; it returns null if none is found.
        /// </summary>
        private string GetFallbackColor(IPlotView2 plotView)
        {
            var iterator = GetColorIterator(plotView);
            var color = iterator.Next(true);
            while (color != null)
            {
                if (color is ChartColor)
                {
                    return (color as ChartColor).color;
                }

                color = iterator.Next(true);
            }

            return null;
        }
        private void UpdateScale(System.Collections.Generic.List<IColorStop> stops, Gradient gradient)
        {
            System.Collections.Generic.List<double> range = default, ticks = default;
            double? unit = default;
            var scale = new LinearScale(LinearAxisScalePolicy2._yLinearAxisScalePolicy, null);
            // The domain comes from the bounds gathered in InitializeLegend, so that method must
            // have run first.
            scale._setDomain(new System.Collections.Generic.List<double?>() { _legend.__minimum, _legend.__maximum });
            range = new System.Collections.Generic.List<double>() { 0 };
            scale._setRange(range);
            // A major unit is set only when the gradient defines one; otherwise the scale chooses
            // its own tick spacing.
            if ((unit = gradient.unit) != null)
            {
                scale._setMajorUnit(gradient.unit);
            }

            // The raw bounds are overwritten with the scale's niceMax and niceMin, so later reads
            // of __minimum and __maximum see the scale's values, not the data extremes.
            _legend.__maximum = new double? (scale.niceMax());
            _legend.__minimum = new double? (scale.niceMin());
            ticks = scale.ticks();
            _legend.__ticks = ticks;
            // With one tick the domain gets only a lower end. With several ticks it spans from the
            // first tick to the last. With no ticks the domain is left unchanged.
            if (ticks.Count == 1)
            {
                _legend.__linearScale._updateDomain(new double?(ticks[0]), null);
            }
            else if (ticks.Count > 1)
            {
                _legend.__linearScale._updateDomain(new double?(ticks[0]), new double?(ticks[ticks.Count - 1]));
            }

            // The color stops become the range of the legend's own linear scale.
            _legend.__linearScale._updateRange(stops);
        }
    }
}
