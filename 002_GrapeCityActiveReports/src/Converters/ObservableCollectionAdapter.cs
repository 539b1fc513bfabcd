using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using GrapeCity.Viewer.Common.Implementation;

namespace GrapeCity.ActiveReports.Converters
{
    /// <summary>
    /// Mirrors a source collection as converted items. Only additions and resets of the source are
    /// passed on; removing, moving or replacing items here throws NotSupportedException.
    /// </summary>
    public class ObservableCollectionAdapter<TSource, TTarget> :
        ObservableCollection<TTarget> where TSource : INotifyPropertyChanged
    {
        private readonly ObservableCollection<TSource> _collection;
        private readonly Func<TSource, int, TTarget> _convert;

        public ObservableCollectionAdapter(ObservableCollection<TSource> collection, Func<TSource, int, TTarget> convert)
        {
            _collection = collection;
            _convert = convert;
            // The index handed to the converter is the item's position in the source at
            // construction time.
            for (var i = 0; i < collection.Count; i++)
            {
                Add(_convert(collection[i], i));
            }

            // Subscribe after the initial copy so the adds above raise nothing about the source.
            _collection.CollectionChanged += OnWrappedCollectionChanged;
            foreach (TSource v in _collection)
            {
                v.PropertyChanged += OnPropertyChanged;
            }
        }

        private void OnWrappedCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
            {
                foreach (INotifyPropertyChanged item in e.OldItems)
                {
                    item.PropertyChanged -= OnPropertyChanged;
                }
            }

            if (e.NewItems != null)
            {
                foreach (INotifyPropertyChanged item in e.NewItems)
                {
                    item.PropertyChanged += OnPropertyChanged;
                }
            }

            // With no listeners there is nothing to forward, but item subscriptions above are
            // still kept current.
            if (CollectionChanged == null)
                return;

            NotifyCollectionChangedEventArgs eventArgs;
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    // Items are converted here through Convert, which passes the adapter's current
                    // Count as the index, not the source position.
                    eventArgs = new NotifyCollectionChangedEventArgs(e.Action,
                        e.NewItems?.Cast<TSource>().Select(Convert).ToList(), e.NewStartingIndex);
                    break;
                case NotifyCollectionChangedAction.Reset:
                    eventArgs = new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset);
                    break;
                // Remove, Replace and Move on the source throw here, so the source must only ever
                // be added to or reset.
                default:
                    throw new InvalidOperationException();
            }

            // The forwarded event carries the source collection as sender, not this adapter.
            CollectionChanged(sender, eventArgs);
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            PropertyChanged?.Invoke(sender, e);
        }

        /// <summary>
        /// Item property changes from the source are re-raised here, with the item as sender.
        /// </summary>
        protected override event PropertyChangedEventHandler PropertyChanged;

        public override event NotifyCollectionChangedEventHandler CollectionChanged;

        protected override void ClearItems()
        {
            // Unhook while clearing so the reset raised by the base class is not mixed with source
            // events.
            _collection.CollectionChanged -= OnWrappedCollectionChanged;
            foreach (TSource item in _collection)
            {
                item.PropertyChanged -= OnPropertyChanged;
            }

            base.ClearItems();
            _collection.CollectionChanged += OnWrappedCollectionChanged;
        }

        protected override void InsertItem(int index, TTarget item)
        {
            // Detached for the duration of the insert and attached again afterwards.
            _collection.CollectionChanged -= OnWrappedCollectionChanged;

            base.InsertItem(index, item);

            _collection.CollectionChanged += OnWrappedCollectionChanged;
        }

        protected override void RemoveItem(int index)
        {
            throw new NotSupportedException();
        }

        protected override void MoveItem(int oldIndex, int newIndex)
        {
            throw new NotSupportedException();
        }

        protected override void SetItem(int index, TTarget item)
        {
            throw new NotSupportedException();
        }

        private TTarget Convert(TSource i)
        {
            // Subscribes to the item; the collection-changed handler has already subscribed new
            // items, so an added item may be subscribed twice.
            i.PropertyChanged += OnPropertyChanged;
            var res = _convert(i, Count);
            return res;
        }
    }
}
