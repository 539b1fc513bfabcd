/*
 * Base for legends that list items of type TItem, keeping those items alongside a store that maps
 * aggregate values to the chart points carrying them. The constructor creates both collections
 * empty, so neither is null after construction. _items exposes the items as a list of the common
 * LegendItemBase type for callers that do not know TItem.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal abstract class ChartItemListBase<TItem> : LegendModel, ILegendDataPointsMapHost, IItemizedLegend, ILegend, IInterfaceQuery where TItem : LegendItemBase
    {
        private System.Collections.Generic.List<TItem> itemsField;

        public System.Collections.Generic.List<TItem> __items
        {
            get
            {
                return this.itemsField;
            }
            set
            {
                this.itemsField = value;
            }
        }

        /// <summary>
        /// Keyed by aggregate value, with each entry listing the chart points that have that value,
        /// and only this class can replace the store.
        /// </summary>
        private IValueStore<AggregateValue, System.Collections.Generic.List<IChartPointView>> dataPointKeysMapField;

        public IValueStore<AggregateValue, System.Collections.Generic.List<IChartPointView>> _dataPointKeysMap
        {
            get
            {
                return this.dataPointKeysMapField;
            }
            private set
            {
                this.dataPointKeysMapField = value;
            }
        }

        public ChartItemListBase(ILegend linkedGroupAxis, ILegend masterGroupAxis)
            : base(linkedGroupAxis, masterGroupAxis)
        {
            this.__items = new System.Collections.Generic.List<TItem>();
            this._dataPointKeysMap = new IValueStore<AggregateValue, System.Collections.Generic.List<IChartPointView>>();
        }

        public System.Collections.Generic.List<LegendItemBase> _items()
        {
            return ArrayExtensions.asArray<LegendItemBase>(this.__items);
        }
    }
}
