/*
 * Reorders the items of an IndexedDataSource by building a new sorted index list over the same
 * underlying items. The sort key is the data field of the sort definition when that is an
 * aggregated field, and otherwise the separate data field definition. The sort definition's
 * ascending flag sets the direction in _compare.
 */
using System.Collections.Generic;
using GrapeCity.DataVisualization.Chart;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class SeriesSorter
    {
        private ISortDefinition _barOptions;
        private IDataFieldDefinition _dataOptions;

        public SeriesSorter(ISortDefinition barOptions, IDataFieldDefinition dataOptions)
        {
            _barOptions = barOptions;
            _dataOptions = dataOptions;
        }

        public IndexedDataSource SortItems(IndexedDataSource input)
        {
            if (_barOptions == null)
            {
                // Without a sort definition the same instance comes back unsorted.
                return input;
            }

            // Sorting a copy leaves the input's own index list untouched.
            var indexes = new List<int>(input._indexes);

            if (_barOptions is IAggregatedDataField group)
            {
                ArrayExtensions.Sort(indexes, (x, y) => _compare(ArrayExtensions.Get(input._itemsDataSource._items, x), ArrayExtensions.Get(input._itemsDataSource._items, y), group._dataField));
                return new IndexedDataSource(input._itemsDataSource, indexes);
            }

            if (_dataOptions != null)
            {
                ArrayExtensions.Sort(indexes, (x, y) => _compare(ArrayExtensions.Get(input._itemsDataSource._items, x), ArrayExtensions.Get(input._itemsDataSource._items, y), _dataOptions._dataField));
            }

            // With no data field definition the indexes keep their order, but a new source is
            // still returned.
            return new IndexedDataSource(input._itemsDataSource, indexes);
        }

        private double _compare(object x, object y, IFieldDefinition dataField)
        {
            var comp = DataValueComparer._defaultComparer._compare(x, y, dataField);

            // Only an explicit false reverses the order; the sign is flipped and reduced to one,
            // so a comparer result of 3 becomes -1.
            if (_barOptions._isAscending == false)
            {
                if (comp > 0)
                {
                    comp = -1;
                }
                else if (comp < 0)
                {
                    comp = 1;
                }
            }

            return comp;
        }
    }
}
