/*
 * Base for legends whose items map to chart points. It owns a store that maps aggregate data-point
 * keys to point views, which SortableLegendItem reads by key, and it picks the color iterator the
 * legend uses.
 */
using System.Collections.Generic;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal abstract class DataPointLegendContainer<T0>
        : LegendItemContainer<T0>
        , ILegendDataPointsMapHost
        , IColorIteratorBuilderHost
        where T0 : ILegendDescriptor
    {
        public DataPointLegendContainer(T0 legendDefinition)
            : base(legendDefinition)
        {
            _dataPointKeysMap = new IValueStore<AggregateValue, List<IChartPointView>>();
        }

        public IValueStore<AggregateValue, List<IChartPointView>> _dataPointKeysMap { get; private set; }

        /// <summary>
        /// Uses the color iterator of the legend definition's plot definition, and falls back to
        /// the plot view's own iterator when that one is null.
        /// </summary>
        public IColorIterator _getColorIterator(IPlotView2 plotView)
        {
            IColorIterator colorIterator;
            T0 legendDefinition = definition;
            colorIterator = legendDefinition._getPlotDefinition()._getColorIterator();
            if (colorIterator == null)
                colorIterator = plotView._colorIterator;
            return colorIterator;
        }

        /// <summary>
        /// Answers with itself only for one interface name, and only when this legend passes the
        /// LegendType check; any other query goes to the base class.
        /// </summary>
        public override IInterfaceQuery queryInterface(string name)
        {
            if (name == TextResources.DecodeText("", 61271)
                && LegendTypeChecker._isType(this, (LegendType)ChartDataLoader.GetIntValue(0)))
                return this;
            return base.queryInterface(name);
        }
    }
}
