/*
 * Numeric legend definition that carries a size range and turns it into a SizeRangeModel. The
 * model's sizes come from that range, and its legend and visual types come from ChartDataLoader
 * integer lookups.
 */
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class SizeLegendDefinition : NumericLegendDefinition, IArgumentsOptionHolder
    {
        #region Overrides
        public override ILegend _createDataModel()
        {
            // The sizes are doubles read once here, so the model keeps its own values from this
            // moment.
            return new SizeRangeModel(this, _argumentsOption.minSize, _argumentsOption.maxSize);
        }
        #endregion
        #region Properties
        public ISizeRange _argumentsOption
        {
            get;
            private set;
        }
        #endregion
        #region Constructors
        public SizeLegendDefinition(IPlotDefinition2 series, INumberDataFieldDefinition colorField, Aggregate colorAggregate, ISortDefinition sortDefinition, ISizeRange argumentsOption) : base(series, ((LegendType)ChartDataLoader.GetIntValue(1)), ((LegendVisualType)ChartDataLoader.GetIntValue(3)), colorField, colorAggregate, sortDefinition)
        {
            // The range is stored only here and never reassigned, since the setter is private.
            _argumentsOption = argumentsOption;
        }
        #endregion
    }
}
