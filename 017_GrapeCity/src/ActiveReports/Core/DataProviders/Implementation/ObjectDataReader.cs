/*
 * Reads a collection as rows whose fields are the item type's public instance properties, indexers
 * excluded. The item type comes from a generic IEnumerable<T> on the collection. When there is
 * none, or it is object, the first item is fetched early and its runtime type is used; Read then
 * returns that item first without advancing. GetValue reads properties by reflection from the
 * current item and turns null into DBNull.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using GrapeCity.BI.Data.DataProviders;
using GrapeCity.BI.Data.DataProviders.DataProviders;

namespace GrapeCity.ActiveReports.Core.DataProviders.Implementation
{
	/// <summary>
	/// Reads the items of a collection; its fields are the public instance properties of the item
	/// type, which the collection's IEnumerable&lt;T&gt; names, or else the first item's type.
	/// </summary>
	internal sealed class ObjectDataReader : TextDbDataReader
	{
		private readonly IEnumerator _items;
		private readonly PropertyInfo[] _properties;
		/// <summary>
		/// True while the enumerator already sits on a prefetched first item that Read has not yet
		/// returned.
		/// </summary>
		private bool _firstMoved;
		private bool _hasCurrent;

		public ObjectDataReader(IEnumerable items)
		{
			_items = items.GetEnumerator();
			// Example: a List<Customer> gives Customer through IEnumerable<Customer>. An ArrayList
			// has no generic IEnumerable, so its first item decides the type.
			var itemType = items.GetType().GetInterfaces().Concat(new[] { items.GetType() })
				.FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>))
				?.GetGenericArguments()[0];
			if (itemType == null || itemType == typeof(object))
			{
				_firstMoved = _items.MoveNext();
				// An empty collection, or a null first item, leaves no type, and the reader then
				// has no fields.
				itemType = _firstMoved ? _items.Current?.GetType() : null;
			}
			_properties = itemType == null
				? Array.Empty<PropertyInfo>()
				: itemType.GetProperties(BindingFlags.Instance | BindingFlags.Public).Where(p => p.GetIndexParameters().Length == 0).ToArray();
		}

		public override bool Read()
		{
			if (_firstMoved)
			{
				_firstMoved = false;
				// The first Read hands out the prefetched item instead of moving past it.
				return _hasCurrent = true;
			}
			return _hasCurrent = _items.MoveNext();
		}

		public override int FieldCount => _properties.Length;

		public override string GetName(int ordinal) => _properties[ordinal].Name;

		public override Type GetFieldType(int ordinal) => _properties[ordinal].PropertyType;

		public override int GetOrdinal(string name)
		{
			int ordinal = Array.FindIndex(_properties, p => p.Name == name);
			if (ordinal < 0)
				throw new InvalidFieldNameException("Field '" + name + "' does not exist.");
			return ordinal;
		}

		public override object GetValue(int ordinal)
		{
			if (!_hasCurrent)
				throw new InvalidOperationException("Invalid position in set, please read data first");
			return _properties[ordinal].GetValue(_items.Current, null) ?? DBNull.Value;
		}

		public override void Close()
		{
			(_items as IDisposable)?.Dispose();
		}
	}
}
