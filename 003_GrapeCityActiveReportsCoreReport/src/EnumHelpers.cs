/*
 * Reflection and formatting helpers that let script-style code read and write members by name on
 * arbitrary objects. Dictionaries are handled by key, JsonElement by its own property lookup, and
 * other objects through reflection on their fields and properties. A trailing "[index]" in a
 * member name is routed through the object's Item indexer. Values are also rendered as
 * invariant-culture, script-like text for messages, and a few small shims turn nullable or integer
 * values into defaults and enum members.
 */
using System;
using System.Reflection;
using System.Globalization;
using System.Collections;
using System.Collections.Generic;
using System.Text.Json;
using System.Linq;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	partial class EnumHelpers
	{
		public static readonly object Undefined = null;
		private static readonly Type DecimalType = typeof(decimal);
		public static bool _isMacOS() => Environment.OSVersion.Platform == PlatformID.MacOSX;
		public static bool _isNullOrEmptyString(string str) => string.IsNullOrEmpty(str);
		public static bool _isNullOrWhiteSpace(string str) => string.IsNullOrWhiteSpace(str);
		/// <summary>
		/// Parses with the invariant culture and round-trip kind, so a string ending in Z or
		/// carrying an offset keeps its time zone kind; returns null instead of throwing when
		/// parsing fails.
		/// </summary>
		public static double? _parseDateByPlatform(string str)
		{
			if (DateTime.TryParse(str, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out var dt))
				return new ScriptDate(dt, null).valueOf();
			return null;
		}
		public static string _enumValueToString(Enum value, Type Enum) => value.ToString();
		/// <summary>
		/// Maps an integer to a member of the given enum type; a value with no named member formats
		/// as its number, so 7 prints as "7".
		/// </summary>
		public static string _enumValueToString(int value, Type Enum) => System.Enum.ToObject(Enum, value).ToString();
		public static T _enumValueToEnum<T>(int value, Type Enum) where T : System.Enum => (T)System.Enum.ToObject(Enum, value);
		public static bool _equalWithEnum<TEnum>(double val, TEnum benum) where TEnum : System.Enum => val == (int)(object)benum;
		public static int _findIndex<T>(List<T> collection, Predicate<T> predicate) => collection == null ? -1 : ArrayExtensions.findIndex(collection, predicate);
		public static bool _toNonNullBoolean(bool? value, bool defaultValue) => value == null ? defaultValue : value.Value;
		public static double _toNonNullNumber(double? value, double defaultValue) => value == null ? defaultValue : value.Value;
		/// <summary>
		/// Converts by formatting the value and parsing that name back into T; null yields the
		/// supplied default.
		/// </summary>
		public static T _toNonNullEnum<T>(T? value, T defaultValue) where T : struct, IConvertible => value == null ? defaultValue : ((T)Enum.Parse(typeof(T), value.ToString()));

		/// <summary>
		/// Lists member names. A dictionary yields its keys as strings and ignores every flag;
		/// otherwise fields come before properties. The binding flags cover instance members only:
		/// isStatic true adds inherited members, and false limits the list to those the runtime
		/// type declares itself. preset drops properties lacking a getter or a setter, and
		/// ignoreReadonly drops readonly fields.
		/// </summary>
		public static List<string> properties(object args, bool isStatic, bool includeProperties = true, bool includeFields = true, bool preset = false, bool ignoreReadonly = false)
		{
			if (args is IDictionary d)
			{
				List<string> r = new List<string>();
				foreach (var k in d.Keys)
				{
					r.Add(Convert.ToString(k));
				}
				return r;
			}

			var properties = new List<string>();
			BindingFlags f = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;
			if (includeFields)
			{
				var binding = isStatic ? args.GetType().GetFields(f) : args.GetType().GetFields(f | BindingFlags.DeclaredOnly);
				for (int i = 0; i < binding.Length; i++)
				{
					var info = binding[i];
					if (ignoreReadonly && info.IsInitOnly)
						continue;
					properties.Add(info.Name);
				}
			}
			if (includeProperties)
			{
				var binding = isStatic ? args.GetType().GetProperties(f) : args.GetType().GetProperties(f | BindingFlags.DeclaredOnly);
				for (var i = 0; i < binding.Length; i++)
				{
					var info = binding[i];
					if (preset && (!info.CanRead || !info.CanWrite))
						continue;
					properties.Add(info.Name);
				}
			}
			return properties;
		}
		public static bool hasProperty(object args, string property, bool ignoreCase)
		{
			// ignoreCase applies only to the reflection lookup below, not to dictionary keys or
			// JSON property names.
			if (args is IDictionary d)
				return d.Contains(property);

			//JsonElement 的 GetType 是无法获取到自定义的属性的，需要使用 TryGetProperty 方法
			if (args is JsonElement element)
				return element.TryGetProperty(property, out _) == true;

			Type obj = args.GetType();
			BindingFlags binding = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;
			if (!ignoreCase)
				return obj.GetProperty(property, binding) != null || obj.GetField(property, binding) != null;
			return obj.GetProperty(property, binding | BindingFlags.IgnoreCase) != null || obj.GetField(property, binding | BindingFlags.IgnoreCase) != null;
		}
		/// <summary>
		/// Reads a member by name through getValue, then normalizes the result. A missing "every"
		/// on a list falls back to its Count, and a decimal is returned as a double so callers see
		/// one numeric type.
		/// </summary>
		public static object getPropertyValue(object o, string p)
		{
			object v = getValue(o, p);
			if (v == null && o is IList && p == "every")
				v = getValue(o, "Count");
			if (v != null && v.GetType() == DecimalType)
				v = Convert.ToDouble(v);
			return v;
			static object getValue(object o, string p)
			{
				if (o is IDictionary d)
				{
					if (d.Contains(p))
						return d[p];
					return null;
				}

				if (o != null && !string.IsNullOrEmpty(p))
				{
					if (o is Type t1)//静态字段
					{
						return t1.GetField(p, BindingFlags.Public | BindingFlags.Static).GetValue(null);
					}
					string item = null;
					// Splits off a trailing indexer: for "Items[3]", i is 5, item becomes "3" and
					// p becomes "Items". A name that does not end in a closing bracket is used
					// whole.
					var i = p.LastIndexOf("[");
					if (i >= 0 && p[p.Length - 1] == ']')
					{
						item = p.Substring(i + 1, p.Length - i - 2);
						p = p.Substring(0, i);
					}
					var obj = o.GetType();
					PropertyInfo prop = null;
					FieldInfo fld = null;
					// Lookup uses default binding, so only public members match and names are
					// case-sensitive. A property wins over a field of the same name, and an
					// unknown name yields null.
					if ((prop = obj.GetProperty(p)) != null)
					{
						object tmp = prop.GetValue(o);
						if (!string.IsNullOrEmpty(item))
							return _getItemValue(tmp, item);
						return tmp;
					}
					else if ((fld = obj.GetField(p)) != null)
					{
						object tmp = fld.GetValue(o);
						if (!string.IsNullOrEmpty(item))
							return _getItemValue(tmp, item);
						return tmp;
					}
				}
				return null;
			}
		}
		/// <summary>
		/// Follows getValue's name handling. Dictionaries are written by key, adding it if absent.
		/// An "[index]" suffix assigns through the member's Item indexer. Otherwise the value goes
		/// through _toTypeValue before assignment. Unknown names and a null target are ignored
		/// silently.
		/// </summary>
		public static void setPropertyValue(object o, string p, object v)
		{
			if (o is IDictionary d)
			{
				d[p] = v;
			}
			else if (o != null)
			{
				string item = null;
				var i = p.LastIndexOf("[");
				if (i >= 0 && p[p.Length - 1] == ']')
				{
					item = p.Substring(i + 1, p.Length - i - 2);
					p = p.Substring(0, i);
				}
				Type type = o.GetType();
				PropertyInfo prop = type.GetProperty(p);
				if (prop != null)
				{
					if (!string.IsNullOrEmpty(item))
						_setItemValue(prop.GetValue(o), v, item);
					else
					{
						v = _toTypeValue(prop, v);
						prop.SetValue(o, v);
					}
				}
				else
				{
					FieldInfo fld = type.GetField(p);
					if (fld != null)
					{
						if (!string.IsNullOrEmpty(item))
							_setItemValue(fld.GetValue(o), v, item);
						else
						{
							v = _toTypeValue(fld, v);
							fld.SetValue(o, v);
						}
					}
				}


			}
		}
		private static object _getItemValue(object obj, string item)
		{
			// A numeric index such as "2" selects the int indexer; any other text selects the
			// string indexer, as for a collection keyed by name.
			if (int.TryParse(item, out var i))
			{
				var values = new object[] { i };
				return obj.GetType().GetProperty("Item", new Type[] { typeof(int) }).GetValue(obj, values);
			}
			var value = new object[] { item };
			return obj.GetType().GetProperty("Item", new Type[] { typeof(string) }).GetValue(obj, value);
		}
		private static void _setItemValue(object obj, object v, string item)
		{
			if (int.TryParse(item, out var i))
			{
				object[] values;
				// Types named ActiveReportCollection`1 receive the index boxed as a double; every
				// other type gets an int.
				if (obj.GetType().Name == "ActiveReportCollection`1")
					values = new object[] { (double)i };
				else
					values = new object[] { i };
				var prop = obj.GetType().GetProperty("Item");
				v = _toTypeValue(prop, v);
				prop.SetValue(obj, v, values);
			}
			else
			{
				object[] values = new object[] { item };
				var prop = obj.GetType().GetProperty("Item");
				v = _toTypeValue(prop, v);
				prop.SetValue(obj, v, values);
			}
		}

		public static void _ConsoleWarning(string str) => Console.WriteLine($"Warning:{str}");

		/// <summary>
		/// With no arguments the text is returned untouched, so braces are not parsed. Otherwise
		/// each argument is first rendered by FormatValue, so "a={0}" with "x" gives a="x".
		/// </summary>
		public static string _format(string formatString, params object[] args)
		{
			if (args == null || args.Length == 0)
				return formatString;
			List<object> o = new List<object>();
			for (int i = 0; i < args.Length; i++)
			{
				var item = args[i];
				o.Add(FormatValue(item));
			}
			return string.Format(CultureInfo.InvariantCulture, formatString, o.ToArray());
		}

		/// <summary>
		/// Renders values as script-like literals. Null and JSON null become empty, strings and
		/// JSON strings get double quotes, and lists recurse as [1, "a"]. Numbers use the invariant
		/// culture, so 1.5 never prints as 1,5.
		/// </summary>
		internal static string FormatValue(object value)
		{
			if (value == null)
				return "";
			if (value is JsonElement elem)
			{
				if (elem.ValueKind == JsonValueKind.Null)
					return "";
			}
			if (value is string)
				return "\"" + value.ToString() + "\"";
			if (value is JsonElement element)
			{
				if (element.ValueKind != JsonValueKind.String)
					return value.ToString();
				return "\"" + element.ToString() + "\"";
			}
			if (value is IList array)
			{
				string s = "[";
				for (var i = 0; i < array.Count; i++)
				{
					var item = FormatValue(array[i]);
					if (i == 0)
						s += item;
					else
						s += ", " + item;
				}
				s += "]";

				return s;
			}
			// A boxed nullable arrives as its underlying type or as null, so the Nullable checks
			// add no cases beyond the plain ones.
			if (value is double || value is Nullable<double>)
				return ((double)value).ToString(CultureInfo.InvariantCulture);
			if (value is int || value is Nullable<int>)
				return ((int)value).ToString(CultureInfo.InvariantCulture);
			if (value is long || value is Nullable<long>)
				return ((long)value).ToString(CultureInfo.InvariantCulture);
			return value.ToString();
		}
	}
}
