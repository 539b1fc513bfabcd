/*
 * Exposes a subset of an items source, picked and ordered by a list of positions.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{   
    internal class IndexedDataSource : ISlice
    {
        ItemsSourceCollection itemsDataSource;
        List<int> indexes;

        public ItemsSourceCollection _itemsDataSource { get => itemsDataSource; private set => itemsDataSource = value;}
        public List<int> _indexes { get => indexes; private set => indexes = value; }

        public IndexedDataSource(ItemsSourceCollection itemsDataSource, List<int> indexes)
        {
            _itemsDataSource = itemsDataSource;
            _indexes = indexes;
        }

        public IDataSource _dataSource
        {
            get
            {
                return _itemsDataSource;
            }
        }
        public double _length
        {
            get
            {
                // Counts the positions, not the source items.
                return _indexes.Count;
            }
        }
        public List<object> _items
        {
            get
            {
                // Builds a new list on each access by mapping every position to the source item
                // there, in position order and with repeats kept. For example, positions [2, 0]
                // over items [a, b, c] give [c, a].
                return ArrayExtensions.Map<object, int>(_indexes, it => ArrayExtensions.Get<object>(_itemsDataSource._items, it));
            }
        }
    }
}
