/*
 * Fills a SizeRangeModel's value range before sizes are computed. InitializeLegend gathers the
 * legend's points through the default data-points policy, which is shaped by the plot's plugin
 * configs and plugin collection. It scans each point's aggregated value and writes the smallest
 * and largest values to the model. UpdateLegend only delegates to ApplyLegendAdopter.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class SizeRangeUpdater : DataModelUpdater<SizeRangeModel, IArgumentsOptionHolder>
    {
        #region Constructors
        public SizeRangeUpdater(SizeRangeModel legend, IArgumentsOptionHolder definition) : base(legend, definition)
        {
        }
        #endregion
        #region Overrides

        protected override void InitializeLegend(IPlotView2 chart)
        {
            System.Collections.Generic.List<IPluginConfig> plugins = chart._getDefinition()._plotAreaOption.plugins;
            PluginCollection _pluginCollection = chart._getDefinition()._pluginCollection;
            System.Collections.Generic.List<IChartPointView> points = LegendPolicyBuilders._defaultBuildInLegendDataPointsPolicyBuilders()._dataPointsPolicy(_legend, plugins, _pluginCollection)._getPointViews(chart, _legend);
            // The loop only lowers the minimum and raises the maximum from these starting values.
            // If no point has a usable value, the model receives them unchanged.
            double minColorValue = ChartDataLoader.GetDoubleValue(39);
            double maxColorValue = ChartDataLoader.GetDoubleValue(33);
            foreach (IChartPointView point in points)
            {
                System.Nullable<double> colorValue = (System.Nullable<double>)point._getAggregateValue(_definition._getFieldDefinition()._dataField, _definition._aggregate);
                // Null and NaN values are skipped so they cannot disturb the range; points 3, NaN
                // and 7 give a range of 3..7 when the starting values lie outside it.
                if (colorValue == null)
                    continue;
                if (double.IsNaN(colorValue.Value))
                    continue;
                if (minColorValue > colorValue)
                {
                    minColorValue = colorValue.Value;
                }

                if (maxColorValue < colorValue)
                {
                    maxColorValue = colorValue.Value;
                }
            }

            _legend._minValue = minColorValue;
            _legend._maxValue = maxColorValue;
        }

        protected override void UpdateLegend(IPlotView2 chart)
        {
            ApplyLegendAdopter(chart);
        }
        #endregion
    }
}
