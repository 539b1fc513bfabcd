/*
 * Stores values by key with a separate slot for the null key, which the base dictionary cannot
 * hold. Also serializes objects to JSON by listing their members and writing name and value pairs.
 * The converter collects fields first, and only when the settings include fields, then properties.
 * It writes each pair unless the member carries ExcludedAttribute or its null value is to be
 * ignored.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	//用于更改原Dictionary的索引器赋值行为（原引擎中，以赋值方式新增的键无法被外部获取到, 是由于’dict[key]=value‘的赋值逻辑，会在平台中展开为’dict.item[key]=value‘，导致同时执行两边的赋值逻辑‘dict[key]=value和dict.item[key]=value’所致‘）
	class IValueStore<T0, T1> : Dictionary<T0, T1>
	{
		/// <summary>
		/// Holds the value for the null key; _hasUndefinedValue records whether one was set,
		/// because the value itself may equal default.
		/// </summary>
		T1 _undefinedValue;
		bool _hasUndefinedValue;
		/// <summary>
		/// A missing key returns default(T1) instead of throwing as the base indexer does.
		/// </summary>
		public T1 GetItem(T0 key)
		{
			if (key == null)
				return _undefinedValue;
			if (ContainsKey(key))
				return this[key];
			return default;
		}

		public T1 _get(T0 key) => GetItem(key);

		public void _set(T0 key, T1 value) => SetItem(key, value);

		public void SetItem(T0 key, T1 value)
		{
			if (key == null)
			{
				_undefinedValue = value;
				_hasUndefinedValue = true;
				return;
			}
			this[key] = value;
		}
		public bool _has(T0 key)
		{
			if (key == null)
				return _hasUndefinedValue;
			return ContainsKey(key);
		}
		public void _clear()
		{
			Clear();
			_hasUndefinedValue = false;
		}
		/// <summary>
		/// Counts the null-key slot as well, while _keys lists only the dictionary's own keys.
		/// </summary>
		public int _size => Count + (_hasUndefinedValue ? 1 : 0);
		public List<T0> _keys => this.Keys.ToList();
	}

	abstract class PropertyBagConverter : IJsonConverter
	{
		public abstract bool _canConvert(object type);
		public abstract void _writeJson(IJsonWriter writer, object value, IJsonSerializerProvider serializer);
		protected void WriteProperties(IJsonWriter writer, object value, IJsonSerializerProvider serializer)
		{
			var s = serializer._getJsonSerializer();
			var setting = serializer._getJsonSerializerSettings();

			List<string> filed = (serializer._getJsonSerializerSettings()._getIncludeFields() ? EnumHelpers.properties(value, true, false, true, false, setting._getIgnoreReadOnlyFields()) : new List<string>());
			// preset is taken from the ignore-read-only-properties setting, so when it is on,
			// properties without both a getter and a setter are dropped.
			List<string> properties = EnumHelpers.properties(value, true, true, false, setting._getIgnoreReadOnlyProperties(), false);
			writer._writeStartObject();
			foreach (var property in filed)
			{
				var v = EnumHelpers.getPropertyValue(value, property);
				if (!ShouldSkipProperty(value, property, v, setting))
				{
					writer._writeName(property);
					s._serialize(writer, v);
				}
			}
			foreach (var property in properties)
			{
				var v = EnumHelpers.getPropertyValue(value, property);
				if (!ShouldSkipProperty(value, property, v, setting))
				{
					writer._writeName(property);
					s._serialize(writer, v);
				}
			}
			writer._writeEndObject();
		}
		protected bool ShouldSkipProperty(object obj, string property, object value, IJsonSerializerSettings setting)
		{
			//不能序列化，被JsonIgnore标注的属性，直接跳过
			if (JsonTypeChecks.HasCustomAttribute(obj, property, typeof(ExcludedAttribute)))
				return true;

			//根据setting设置，忽略null属性时跳过
			if (value == null)
				return setting._getIgnoreNullValues();

			return false; //其它情况返回false
		}
	}
}
