using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq.Expressions;

namespace GrapeCity.Viewer.Common
{
	/// <summary>
	/// Subscriptions to the changes of a model's properties and collections; disposing the returned object ends one.
	/// </summary>
	public static class ModelListening
	{
		/// <summary>
		/// Calls the handler whenever the property changes.
		/// </summary>
		public static IDisposable Listen<TModel, TValue>(this TModel model, Expression<Func<TModel, TValue>> property, Action handler)
			where TModel : INotifyPropertyChanged
		{
			var name = PropertyName(property);
			PropertyChangedEventHandler onChanged = (sender, e) =>
			{
				if (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == name)
					handler();
			};
			model.PropertyChanged += onChanged;
			return new Subscription(() => model.PropertyChanged -= onChanged);
		}

		/// <summary>
		/// Calls the handler with the property's new value whenever it changes, when the condition (if any) holds
		/// for that value.
		/// </summary>
		public static IDisposable Observe<TModel, TValue>(this TModel model, Expression<Func<TModel, TValue>> property, Func<TValue, bool> condition, Action<TValue> handler)
			where TModel : INotifyPropertyChanged
		{
			var read = property.Compile();
			return model.Listen(property, () =>
			{
				var value = read(model);
				if (condition == null || condition(value))
					handler(value);
			});
		}

		/// <summary>
		/// Calls the handler whenever the property of the model's child changes, and when the child itself is
		/// replaced (then the new child is listened to).
		/// </summary>
		public static IDisposable Listen<TModel, TChild, TValue>(this TModel model, Expression<Func<TModel, TChild>> child, Expression<Func<TChild, TValue>> property, Action handler)
			where TModel : INotifyPropertyChanged
			where TChild : INotifyPropertyChanged
		{
			var getChild = child.Compile();
			IDisposable inner = null;
			void Attach()
			{
				inner?.Dispose();
				var current = getChild(model);
				inner = current == null ? null : current.Listen(property, handler);
			}
			Attach();
			var outer = model.Listen(child, () =>
			{
				Attach();
				handler();
			});
			return new Subscription(() =>
			{
				outer.Dispose();
				inner?.Dispose();
			});
		}

		/// <summary>
		/// Calls the handler whenever the collection that the model's child holds changes; when the child, or its
		/// collection, is replaced, the new collection is listened to and the handler gets a reset.
		/// </summary>
		public static IDisposable ListenCollection<TModel, TChild, TCollection>(this TModel model, Expression<Func<TModel, TChild>> child, Expression<Func<TChild, TCollection>> collection, Action<NotifyCollectionChangedEventArgs> handler)
			where TModel : INotifyPropertyChanged
			where TChild : INotifyPropertyChanged
			where TCollection : INotifyCollectionChanged
		{
			var getChild = child.Compile();
			IDisposable inner = null;
			void Attach()
			{
				inner?.Dispose();
				var current = getChild(model);
				inner = current == null ? null : current.ListenCollection(collection, handler);
			}
			Attach();
			var outer = model.Listen(child, () =>
			{
				Attach();
				handler(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
			});
			return new Subscription(() =>
			{
				outer.Dispose();
				inner?.Dispose();
			});
		}

		/// <summary>
		/// Calls the handler whenever the collection that the property holds changes; when the property is given
		/// another collection, that one is listened to and the handler gets a reset.
		/// </summary>
		public static IDisposable ListenCollection<TModel, TCollection>(this TModel model, Expression<Func<TModel, TCollection>> collection, Action<NotifyCollectionChangedEventArgs> handler)
			where TModel : INotifyPropertyChanged
			where TCollection : INotifyCollectionChanged
		{
			var getCollection = collection.Compile();
			TCollection current = default(TCollection);
			NotifyCollectionChangedEventHandler onChanged = (sender, e) => handler(e);
			void Attach()
			{
				if (current != null)
					current.CollectionChanged -= onChanged;
				current = getCollection(model);
				if (current != null)
					current.CollectionChanged += onChanged;
			}
			Attach();
			var outer = model.Listen(collection, () =>
			{
				Attach();
				handler(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
			});
			return new Subscription(() =>
			{
				outer.Dispose();
				if (current != null)
					current.CollectionChanged -= onChanged;
			});
		}

		internal static string PropertyName(LambdaExpression property)
		{
			var body = property.Body is UnaryExpression unary ? unary.Operand : property.Body;
			return ((MemberExpression)body).Member.Name;
		}

		private sealed class Subscription : IDisposable
		{
			private Action _end;

			public Subscription(Action end)
			{
				_end = end;
			}

			public void Dispose()
			{
				_end?.Invoke();
				_end = null;
			}
		}
	}
}
