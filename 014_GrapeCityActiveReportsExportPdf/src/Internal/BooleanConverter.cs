/*
 * Converts Boolean values to and from culture-specific display texts, and falls back to the
 * standard Boolean converter when that fails. The texts come from the resource manager under the
 * keys bool.TrueString and bool.FalseString. Each culture's text-to-value map is built once, on
 * first use, and cached in _lookupTables.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;

namespace GrapeCity.ActiveReports.Export.Pdf.Internal
{
	/// <summary>
	/// BoolConverter.
	/// </summary>
	internal sealed class BooleanConverter : System.ComponentModel.BooleanConverter
	{
		/// <summary>
		///     Table.
		/// </summary>
		private sealed class LookupTable : Dictionary<string, object>
		{
		}

		/// <summary>
		///     таблица
		/// </summary>
		private readonly Dictionary<CultureInfo, LookupTable> _lookupTables = new Dictionary<CultureInfo, LookupTable>();

		/// <summary>
		///     GetLookupTable.
		/// </summary>
		/// <param name="culture"></param>
		private LookupTable GetLookupTable(CultureInfo culture)
		{
			// A null culture is treated as the current UI culture, so callers passing null share
			// that culture's cached table.
			if(culture == null)
				culture = CultureInfo.CurrentUICulture;
			if(_lookupTables.TryGetValue(culture, out LookupTable lookupTable))
				return lookupTable;
			// Maps display text back to boxed true or false. Lookups use the default string
			// comparer, so matching is exact and case-sensitive.
			lookupTable = new LookupTable();
			var valueText = GetValueText(culture, true);
			if(valueText != null)
				lookupTable.Add(valueText, true);
			valueText = GetValueText(culture, false);
			if(valueText != null)
				lookupTable.Add(valueText, false);
			_lookupTables.Add(culture, lookupTable);
			return lookupTable;
		}

		private static string GetValueText(CultureInfo culture, object value)
		{
			// The value must be a bool; any other object fails this cast with
			// InvalidCastException.
			bool bValue = (bool)value;
			string key = bValue ? bool.TrueString : bool.FalseString;
			string resValue = Resources.ResourceManager.GetString(key, culture);
			// If this culture has no resource, the invariant key itself is used, for example
			// "True".
			if(resValue == null)
				resValue = key;
			return resValue;
		}

		private object GetValue(CultureInfo culture, string text)
		{
			GetLookupTable(culture).TryGetValue(text, out object val);
			return val;
		}

		/// <summary>
		///     ConvertFrom.
		/// </summary>
		/// <param name="context"></param>
		/// <param name="culture"></param>
		/// <param name="value"></param>
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			if(value is string strValue)
			{
				var def = GetValue(culture, strValue);
				// Text that is not in the culture's table, such as the same word in another case,
				// goes to the base converter for standard Boolean parsing.
				if(def == null)
					def = base.ConvertFrom(context, culture, value);
				return def;
			}
			else
				return base.ConvertFrom(context, culture, value);
		}

		/// <summary>
		///     ConvertTo.
		/// </summary>
		/// <param name="context"></param>
		/// <param name="culture"></param>
		/// <param name="value"></param>
		/// <param name="destinationType"></param>
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value,
			Type destinationType)
		{
			if(value != null)
			{
				if(destinationType == typeof(string))
					return GetValueText(culture, value);
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}
}
