/*
 * Keeps an ObservableCollection of converted TTarget items in step with a source
 * ObservableCollection of TSource items. The constructor converts every existing item with its
 * position, hooks the source's CollectionChanged, and subscribes to each item's PropertyChanged.
 * The source handler then inserts converted items on Add, rebuilds the whole list on Reset, and
 * raises one batched CollectionChanged afterwards. PropertyChanged events from items are re-raised
 * through the adapter's own PropertyChanged, with the item as sender. Removing, moving or
 * replacing entries on the adapter itself throws NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using GrapeCity.Viewer.Common.Implementation;

namespace GrapeCity.ActiveReports.Converters
{
    public class ObservableCollectionAdapter<TSource, TTarget> :
        ObservableCollection<TTarget> where TSource : INotifyPropertyChanged
    {
        private readonly ObservableCollection<TSource> _collection;
        private readonly Func<TSource, int, TTarget> _convert;
        /// <summary>
        /// Source items whose PropertyChanged this adapter has subscribed to. The Reset branch
        /// walks this list to unsubscribe, because Reset event args carry no old items.
        /// </summary>
        private readonly List<TSource> _subscribed = new List<TSource>();

        /// <summary>
        /// Here convert receives each item with its source position, so the third source item is
        /// converted with index 2.
        /// </summary>
        public ObservableCollectionAdapter(ObservableCollection<TSource> collection, Func<TSource, int, TTarget> convert)
        {
            _collection = collection;
            _convert = convert;
            for (var i = 0; i < collection.Count; i++)
            {
                Add(_convert(collection[i], i));
            }

            _collection.CollectionChanged += OnWrappedCollectionChanged;
            foreach (TSource v in _collection)
            {
                v.PropertyChanged += OnPropertyChanged;
                _subscribed.Add(v);
            }
        }

        private void OnWrappedCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
            {
                foreach (INotifyPropertyChanged item in e.OldItems)
                {
                    item.PropertyChanged -= OnPropertyChanged;
                    _subscribed.Remove((TSource)item);
                }
            }

            if (e.NewItems != null)
            {
                foreach (INotifyPropertyChanged item in e.NewItems)
                {
                    item.PropertyChanged += OnPropertyChanged;
                    _subscribed.Add((TSource)item);
                }
            }

            List<TTarget> added = null;
            if (e.Action == NotifyCollectionChangedAction.Add && e.NewItems != null)
            {
                added = new List<TTarget>();
                foreach (TSource item in e.NewItems)
                {
                    var target = Convert(item);
                    // Offsetting by added.Count keeps the converted items in source order: two
                    // items added at index 3 land at 3 and 4.
                    Insert(e.NewStartingIndex + added.Count, target);
                    added.Add(target);
                }
            }
            else if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                // A Reset lists no removed items, so every tracked item is unhooked through
                // _subscribed. The list is then rebuilt from the current source contents, each
                // item converted with its source index.
                foreach (TSource item in _subscribed)
                {
                    item.PropertyChanged -= OnPropertyChanged;
                }

                _subscribed.Clear();
                // Calls the base directly, so the ClearItems override below is bypassed here.
                base.ClearItems();
                for (var i = 0; i < _collection.Count; i++)
                {
                    _collection[i].PropertyChanged += OnPropertyChanged;
                    _subscribed.Add(_collection[i]);
                    Add(_convert(_collection[i], i));
                }
            }

            // With no listeners the adapter list is already updated, so building event args is
            // skipped.
            if (CollectionChanged == null)
                return;

            NotifyCollectionChangedEventArgs eventArgs;
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    // Items were converted above through Convert, which passes the adapter's current
                    // Count as the index, not the source position.
                    eventArgs = new NotifyCollectionChangedEventArgs(e.Action,
                        added, e.NewStartingIndex);
                    break;
                case NotifyCollectionChangedAction.Reset:
                    eventArgs = new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset);
                    break;
                default:
                    throw new InvalidOperationException();
            }

            // The source collection, not the adapter, is passed as sender. Added items are
            // reported as one batch at the source's starting index.
            CollectionChanged(sender, eventArgs);
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Lets listeners of the adapter hear about changes inside items; the sender stays the
            // changed item.
            PropertyChanged?.Invoke(sender, e);
        }

        /// <summary>
        /// Overriding both events gives the adapter its own handler lists, which this class raises
        /// itself in OnPropertyChanged and at the end of OnWrappedCollectionChanged.
        /// </summary>
        protected override event PropertyChangedEventHandler PropertyChanged;

        public override event NotifyCollectionChangedEventHandler CollectionChanged;

        /// <summary>
        /// A public Clear detaches from the source and unsubscribes the source items from
        /// PropertyChanged while the list empties. It then reattaches to the source's
        /// CollectionChanged.
        /// </summary>
        protected override void ClearItems()
        {
            _collection.CollectionChanged -= OnWrappedCollectionChanged;
            foreach (TSource item in _collection)
            {
                item.PropertyChanged -= OnPropertyChanged;
            }

            base.ClearItems();
            _collection.CollectionChanged += OnWrappedCollectionChanged;
        }

        /// <summary>
        /// Detaches from the source's CollectionChanged only while the base insert runs, and
        /// reattaches afterwards.
        /// </summary>
        protected override void InsertItem(int index, TTarget item)
        {
            _collection.CollectionChanged -= OnWrappedCollectionChanged;

            base.InsertItem(index, item);

            _collection.CollectionChanged += OnWrappedCollectionChanged;
        }

        protected override void RemoveItem(int index)
        {
            // The adapter only grows through Add or is cleared; removal, moving and replacement
            // are rejected.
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

        /// <summary>
        /// Subscribes to the item and tracks it, then converts it using the adapter's Count at call
        /// time as the index.
        /// </summary>
        private TTarget Convert(TSource i)
        {
            i.PropertyChanged += OnPropertyChanged;
            _subscribed.Add(i);
            var res = _convert(i, Count);
            return res;
        }
    }
}
