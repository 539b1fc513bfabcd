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
            System.Collections.Generic.List<IChartPointView> points = LegendPolicyBuilders._defaultBuildInLegendDataPointsPolicyBuilders()._dataPointsPolicy(model, plugins, _pluginCollection)._getPointViews(chart, model);
            double minColorValue = ChartDataLoader.GetDoubleValue(39);
            double maxColorValue = ChartDataLoader.GetDoubleValue(33);
            foreach (IChartPointView point in points)
            {
                System.Nullable<double> colorValue = (System.Nullable<double>)point._getAggregateValue(definition._getFieldDefinition()._dataField, definition._aggregate);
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

            model._minValue = minColorValue;
            model._maxValue = maxColorValue;
        }

        protected override void UpdateLegend(IPlotView2 chart)
        {
            _updateLegendFieldDefinition(chart);
        }
        #endregion
    }
}
