/*
 * Builds the converted list once from the source, then keeps it in step through the source's
 * change events: additions are inserted at their positions, removals are taken out, and any other
 * change rebuilds the whole list.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace GrapeCity.Viewer.Common.Implementation
{
	/// <summary>
	/// Mirrors a model's collection as converted items (each converted with its index), following the source's
	/// additions, removals and resets.
	/// </summary>
	public class NotificationCollectionAdapter<TSource, TTarget> : ObservableCollection<TTarget>
	{
		private readonly INotificationCollection<TSource> _source;
		private readonly Func<TSource, int, TTarget> _convert;

		public NotificationCollectionAdapter(INotificationCollection<TSource> source, Func<TSource, int, TTarget> convert)
		{
			_source = source;
			_convert = convert;
			Fill();
			_source.CollectionChanged += OnSourceChanged;
		}

		private void Fill()
		{
			for (var i = 0; i < _source.Count; i++)
				Add(_convert(_source[i], i));
		}

		private void OnSourceChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			switch (e.Action)
			{
				case NotifyCollectionChangedAction.Add:
					for (var i = 0; i < e.NewItems.Count; i++)
						Insert(e.NewStartingIndex + i, _convert((TSource)e.NewItems[i], e.NewStartingIndex + i));
					break;
				case NotifyCollectionChangedAction.Remove:
					// Each removal takes the item at the same start index, since the ones after it
					// shift down: removing 3 items from index 2 removes index 2 three times.
					for (var i = 0; i < e.OldItems.Count; i++)
						RemoveAt(e.OldStartingIndex);
					break;
				default:
					Clear();
					Fill();
					break;
			}
		}
	}
}
