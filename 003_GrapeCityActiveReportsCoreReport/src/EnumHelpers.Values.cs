using System;
using System.Globalization;
using System.Reflection;
using System.Text.Json;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	partial class EnumHelpers
	{
		/// <summary>
		/// The value as JSON text (a JSON element as it was read).
		/// </summary>
		public static string _toJsonText(object value)
		{
			if (value is JsonElement element)
				return element.GetRawText();
			return JsonSerializer.Serialize(value);
		}

		private static object _toTypeValue(PropertyInfo property, object value) => _toTypeValue(property.PropertyType, value);

		private static object _toTypeValue(FieldInfo field, object value) => _toTypeValue(field.FieldType, value);

		/// <summary>
		/// The value converted to the member's type: enums from their names or numbers, numbers and
		/// texts by invariant conversion; a value that already fits is kept as it is.
		/// </summary>
		private static object _toTypeValue(Type type, object value)
		{
			if (value == null || type.IsInstanceOfType(value))
				return value;
			Type target = Nullable.GetUnderlyingType(type) ?? type;
			if (target.IsEnum)
				return value is string name ? Enum.Parse(target, name, true) : Enum.ToObject(target, Convert.ToInt64(value, CultureInfo.InvariantCulture));
			if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(target))
				return Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
			return value;
		}
	}
}
