using System.Collections;

namespace GrapeCity.ActiveReports.Chart
{
	/// <summary>
	/// A list of chart items: an item added is attached to the list, and any change marks the
	/// list and its parent dirty. Items are found by position or by name.
	/// </summary>
	public abstract class ItemCollection<T> : CollectionBase, IGraphItem where T : class
	{
		private IGraphItem parent;
		private bool dirty;

		public T this[int index]
		{
			get { return (T)List[index]; }
			set { List[index] = value; }
		}

		public int Add(T item)
		{
			return List.Add(item);
		}

		public bool Contains(T item)
		{
			return List.Contains(item);
		}

		/// <summary>The first item of that name, or null.</summary>
		protected T FindByName(string name, System.Func<T, string> nameOf)
		{
			foreach (T item in List)
				if (item != null && nameOf(item) == name)
					return item;
			return null;
		}

		protected override void OnInsertComplete(int index, object value)
		{
			IGraphItem item = value as IGraphItem;
			if (item != null)
				item.AttachParent(this);
			((IGraphItem)this).IsDirty = true;
		}

		protected override void OnSetComplete(int index, object oldValue, object newValue)
		{
			OnInsertComplete(index, newValue);
		}

		protected override void OnRemoveComplete(int index, object value)
		{
			((IGraphItem)this).IsDirty = true;
		}

		protected override void OnClearComplete()
		{
			((IGraphItem)this).IsDirty = true;
		}

		object System.ICloneable.Clone()
		{
			return MemberwiseClone();
		}

		void IGraphItem.AttachParent(IGraphItem newParent)
		{
			parent = newParent;
		}

		IGraphItem IGraphItem.Parent
		{
			get { return parent; }
		}

		bool IGraphItem.IsDirty
		{
			get { return dirty; }
			set
			{
				dirty = value;
				if (value && parent != null)
					parent.IsDirty = true;
			}
		}

		bool IGraphItem.IsAttachable
		{
			get { return true; }
			set { }
		}
	}
}
