/*
 * Turns a value and its .NET-style format string into a spreadsheet number-format code and a
 * numeric cell value, or falls back to the already formatted output text when no mapping works.
 * GetExcelFormatAndValue first lets ConvertNamedFormat and FormatNamed resolve named styles, which
 * may replace the value with a double, DateTime or bool. It then looks up or builds the format
 * code, caching it per FormatDefinition. Number codes come from MapNumberFormat and
 * ConvertNumberFormatPattern, date codes from ConvertDateTimeFormatStandard and
 * ConvertDateTimeFormatPattern, and both paths share ConvertCommonPattern. GetExcelValue turns the
 * value into a double, and the nested helper types coerce loose objects and strings for
 * FormatNamed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using System.Linq;
using System.Threading;
using VELROVEX.ActiveReports.SpreadBuilder.OpenXmlConversion;

namespace GrapeCity.SpreadBuilder
{
	/// <summary>
	/// All state is static: the format cache, the per-culture number map cache and the calendar
	/// remapping table are shared by every caller and thread.
	/// </summary>
	public static class FormatConverter
	{
		public const string EXCEL_TEXT_FORMAT = "@";
		/// <summary>
		/// Written as a hex locale prefix by ConvertDateTimeExcelFormat when a single-letter
		/// standard date format is treated as culture-independent.
		/// </summary>
		static readonly int INVARIANT_CULTURE_LCID = CultureInfo.InvariantCulture.LCID;
		/// <summary>
		/// Lower bound used by GetExcelValue: DateTime values earlier than this, compared including
		/// the time part, produce no numeric value, so the caller falls back to the output text.
		/// </summary>
		static readonly DateTime DATE_FIRST_VALID = new DateTime (1900, 3, 1);

		/// <summary>
		/// Filled lazily; holds successful conversions and also the fallback code stored for failed
		/// ones, so a FormatDefinition that fails to convert is not processed again.
		/// </summary>
		private static ConcurrentDictionary<FormatDefinition, string> _convertedFormats;
		private static ConcurrentDictionary<FormatDefinition, string> ConvertedFormats
		{
			// Double-checked creation under _lockObj: the unlocked test skips the lock once the
			// dictionary exists, and the second test stops two threads from both creating one.
			get
			{
				if(_convertedFormats == null)
				{
					lock(_lockObj)
					{
						if(_convertedFormats == null)
							_convertedFormats = new ConcurrentDictionary<FormatDefinition, string>();
					}
				}
				return _convertedFormats;
			}
		}
		/// <summary>
		/// Guards the lazy creation of both _convertedFormats and _specialCalendarCultures.
		/// </summary>
		private static object _lockObj = new object();
		/// <summary>
		/// Remapping table from culture id to calendar-specific id, created and filled once by
		/// ConvertCalendarCultureID.
		/// </summary>
		private static Dictionary<int, int> _specialCalendarCultures;

		/// <summary>
		/// Every failure path sets excelFormat to StringDecoder.GetString(22243) and excelValue to
		/// outputText, so the caller always gets a usable pair; only a successful format mapping
		/// plus a numeric conversion yields a numeric value. cultureId may be changed by
		/// ConvertNamedFormat before it becomes part of the cache key.
		/// </summary>
		public static void GetExcelFormatAndValue(string outputFormat, int cultureId, int currencyCultureId, object value, string outputText, out string excelFormat, out object excelValue)
		{
			// A null value cannot be converted to a number, so the cell keeps the formatted text.
			if (value == null)
			{
				excelFormat = StringDecoder.GetString(22243);
				excelValue = outputText;
				return;
			}

			object convertedValue;
			string convertedFormat;

			//resolve the named format first.
			if (!ConvertNamedFormat(value, outputFormat, ref cultureId, out convertedFormat, out convertedValue))
			{
				// No named style matched, so the original format and value go on unchanged;
				// cultureId also keeps its input value because ConvertNamedFormat only rewrites it
				// on a match.
				convertedFormat = outputFormat;
				convertedValue = value;
			}

			// A named style can leave the value null: FormatNamed clears it before matching and
			// only sets it again when a name of the checked length matches.
			if (convertedValue == null)
			{
				excelFormat = StringDecoder.GetString(22243);
				excelValue = outputText;
				return;
			}

			// The runtime type is part of the key, so the same format string used with an int and
			// with a DateTime is converted and cached separately.
			FormatDefinition formatDef = new FormatDefinition(convertedFormat, convertedValue.GetType(), cultureId, currencyCultureId);

			if (!ConvertedFormats.TryGetValue(formatDef, out excelFormat))
			{
				// A failed conversion still gets cached, as the fallback code, so the next
				// identical request takes the fast path.
				if (!ConvertExcelFormat(formatDef, out excelFormat))
					excelFormat = StringDecoder.GetString(22243);

				// If another thread stored the same key first, TryAdd keeps that entry and this
				// call goes on with its own locally computed code.
				ConvertedFormats.TryAdd(formatDef, excelFormat);
			}

			// An empty cached or converted code is treated the same as a failed one.
			if (string.IsNullOrEmpty(excelFormat))
				excelFormat = StringDecoder.GetString(22243);

			// The fallback code means no usable mapping exists, so the value is not converted and
			// the text is written instead.
			if (excelFormat == StringDecoder.GetString(22243))
			{
				excelValue = outputText;
				return;
			}

			// GetExcelValue returns null for numbers and dates it will not convert; that case is
			// handled just below.
			excelValue = GetExcelValue(convertedValue);

			if (excelValue == null)
			{
				// for values which can be case to double but can't be handled in GetExcelValue
				excelValue = outputText;
				excelFormat = StringDecoder.GetString(22243);
			}
		}

		/// <summary>
		/// Returns a boxed double, or null when the value is outside what this method accepts; the
		/// caller then switches to the text fallback.
		/// </summary>
		static object GetExcelValue(object objValue)
		{
			double? rtValue = null;
			switch (Convert.GetTypeCode(objValue))
			{
				// Accepts at most 15 decimal digits: 999999999999999 converts, while
				// 1000000000000000 leaves rtValue null.
				case TypeCode.Int64:
					var longValue = (long)objValue;
					if (longValue <= 999999999999999 && longValue >= -999999999999999)
						rtValue = (double)longValue;
					break;
				// Only the upper bound is needed because ulong cannot be negative.
				case TypeCode.UInt64:
					var ulongValue = (ulong)objValue;
					if (ulongValue <= 999999999999999)
						rtValue = (double)ulongValue;
					break;
				// Counts the digits before the decimal point after dropping any sign: -12345.678m
				// gives "12345.678", pdot 5, and converts; 12345678901234567m has no dot and
				// length 17, so it returns null.
				case TypeCode.Decimal:
					string strVal = Convert.ToString(objValue, CultureInfo.InvariantCulture).TrimStart('+', '-');
					int pdot = strVal.IndexOf('.');
					if (pdot < 0 && strVal.Length <= 15 || pdot >= 0 && pdot <= 15)
						rtValue = (double)(decimal)objValue;
					break;
				// Dates on or after DATE_FIRST_VALID become an OLE Automation date serial; earlier
				// dates return null.
				case TypeCode.DateTime:
					var dt = (DateTime)objValue;
					if (DateTime.Compare(DATE_FIRST_VALID, dt) <= 0)
					{
						// Drops the millisecond part before conversion, so 10:00:00.750 becomes
						// 10:00:00.
						dt = dt.AddMilliseconds(-dt.Millisecond);
						rtValue = dt.ToOADate();
					}
					break;
				default:
					rtValue = Convert.ToDouble(objValue);
					break;
			}
			return rtValue;
		}

		#region convert named format
		/// <summary>
		/// Per-culture cache of number format maps, keyed by CultureInfo.Name and filled on first
		/// use by MapNumberFormat.
		/// </summary>
		static readonly ConcurrentDictionary<string, IDictionary<string, FormatMapEntry>> NumberFormatMaps = 
			new ConcurrentDictionary<string, IDictionary<string, FormatMapEntry>>();

		/// <summary>
		/// Indexed by NumberFormatInfo.CurrencyPositivePattern in GenerateCurrencyFormat.
		/// </summary>
		static readonly string[] positiveCurrencyPatterns =
		{
			StringDecoder.GetString(20910),
			StringDecoder.GetString(20907),
			StringDecoder.GetString(20900),
			StringDecoder.GetString(20896),
		};

		/// <summary>
		/// Indexed by NumberFormatInfo.CurrencyNegativePattern; any index not below the table
		/// length uses entry 0.
		/// </summary>
		static readonly string[] negativeCurrencyPatterns =
		{
			StringDecoder.GetString(20924),
			StringDecoder.GetString(20923),
			StringDecoder.GetString(20919),
			StringDecoder.GetString(20915),
			StringDecoder.GetString(20879),
			StringDecoder.GetString(20874),
			StringDecoder.GetString(20870),
			StringDecoder.GetString(20866),
			StringDecoder.GetString(20894),
			StringDecoder.GetString(20885),
			StringDecoder.GetString(20841),
			StringDecoder.GetString(20836),
			StringDecoder.GetString(20835),
			StringDecoder.GetString(20851),
			StringDecoder.GetString(20814),
			StringDecoder.GetString(20804),
			
		};

		/// <summary>
		/// Indexed by NumberFormatInfo.NumberNegativePattern in GenerateNumberFormat; an index past
		/// the end uses entry 1.
		/// </summary>
		static readonly string[] negativeNumberPatterns =
		{
			StringDecoder.GetString(20802),
			StringDecoder.GetString(20830),
			StringDecoder.GetString(20827),
			StringDecoder.GetString(20782),
			StringDecoder.GetString(20779),
		};

		/// <summary>
		/// One entry of a number format map: Format has a {0} slot for the decimal placeholder,
		/// DefaultPrecision applies when the .NET specifier gives no digits, and IsIntegral
		/// suppresses the decimal-point prefix.
		/// </summary>
		struct FormatMapEntry
		{
			public readonly string Format;
			public readonly int DefaultPrecision;
			public readonly bool IsIntegral;

			public FormatMapEntry(string format, int precision, bool isIntegral)
			{
				Format = format;
				DefaultPrecision = precision;
				IsIntegral = isIntegral;
			}

			/// <summary>
			/// Derives integrality from the precision: precision 0 means integral, any other value
			/// means not.
			/// </summary>
			public FormatMapEntry(string format, int precision)
				: this(format, precision, precision == 0)
			{
			}

			/// <summary>
			/// An integral entry gets default precision 1, which MapNumberFormat turns into a
			/// single "0" with no prefix; a non-integral one gets 0 and no placeholder.
			/// </summary>
			public FormatMapEntry(string format, bool isIntegral)
				: this(format, isIntegral ? 1 : 0, isIntegral)
			{
			}
		}

		/// <summary>
		/// Matches the lowercased format against three fixed groups of named styles. The first
		/// group is converted as numbers, the second as dates, and the third only changes the
		/// culture. On any match it returns true and sets cultureId to the current thread's
		/// culture, even when the inner conversion failed. Returns false when the format is in no
		/// group.
		/// </summary>
		internal static bool ConvertNamedFormat(object value, string format, ref int cultureId, out string convertedFormat, out object convertedValue)
		{
			convertedFormat = "";
			convertedValue = value;
			var culture = GetCultureInfo(cultureId);

			// Uses the thread's current culture id, or 1033 when there is no current culture.
			int systemCultureid = Thread.CurrentThread.CurrentCulture?.LCID ?? 1033;

			// The invariant lowercasing makes the group test case-insensitive; a null format
			// throws here.
			string lowerCaseFormat = format.ToLower(CultureInfo.InvariantCulture);
			if (lowerCaseFormat == StringDecoder.GetString(22269)
				|| lowerCaseFormat == StringDecoder.GetString(22267)
				|| lowerCaseFormat == StringDecoder.GetString(22171)
				|| lowerCaseFormat == StringDecoder.GetString(22259)
				|| lowerCaseFormat == StringDecoder.GetString(22218)
				|| lowerCaseFormat == StringDecoder.GetString(22237))
			{
				// The inner result is ignored: after a failed match convertedFormat stays "" or
				// null and convertedValue may be null, which GetExcelFormatAndValue then handles.
				ConvertNamedFormatForDoubleValue(value, format, culture, ref convertedFormat, ref convertedValue);
				cultureId = systemCultureid;
				return true;
			}

			if (lowerCaseFormat == StringDecoder.GetString(22099)
				|| lowerCaseFormat == StringDecoder.GetString(22230)
				|| lowerCaseFormat == StringDecoder.GetString(22196)
				|| lowerCaseFormat == StringDecoder.GetString(22120)
				|| lowerCaseFormat == StringDecoder.GetString(22114)
				|| lowerCaseFormat == StringDecoder.GetString(22091)
				|| lowerCaseFormat == StringDecoder.GetString(22111))
			{
				ConvertNamedFormatForDateTimeValue(value, format, culture, ref convertedFormat, ref convertedValue);
				cultureId = systemCultureid;
				return true;
			}

			if (lowerCaseFormat == StringDecoder.GetString(22153)
				|| lowerCaseFormat == StringDecoder.GetString(22072)
				|| lowerCaseFormat == StringDecoder.GetString(22065))
			{
				// Third group: convertedFormat stays "" and the value stays unchanged; only the
				// culture switches.
				cultureId = systemCultureid;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Only numeric type codes are handed to FormatNamed; any other value type returns false
		/// without touching the ref outputs. An exception thrown while coercing, for example an
		/// InvalidCastException from DoubleType, also reports false.
		/// </summary>
		private static bool ConvertNamedFormatForDoubleValue(object value, string format, CultureInfo culture, ref string convertedFormat, ref object convertedValue)
		{
			switch (Convert.GetTypeCode(value))
			{
				case TypeCode.SByte:
				case TypeCode.Byte:
				case TypeCode.Int16:
				case TypeCode.UInt16:
				case TypeCode.Int32:
				case TypeCode.UInt32:
				case TypeCode.Int64:
				case TypeCode.UInt64:
				case TypeCode.Decimal:
				case TypeCode.Single:
				case TypeCode.Double:
					try
					{
						return FormatNamed(value, format, culture, ref convertedValue, ref convertedFormat);
					}
					catch (Exception)
					{
						return false;
					}
				default:
					return false;
			}
		}

		/// <summary>
		/// Only DateTime values reach FormatNamed; coercion failures are swallowed and reported as
		/// false.
		/// </summary>
		private static bool ConvertNamedFormatForDateTimeValue (object value, string format, CultureInfo culture, ref string convertedFormat, ref object convertedValue)
		{
			if (Convert.GetTypeCode (value) != TypeCode.DateTime)
				return false;

			try
			{
				return FormatNamed (value, format, culture, ref convertedValue, ref convertedFormat);
			}
			catch(Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Style as a .NET Style string
		/// </summary>
		internal static bool FormatNamed(object Expression, string Style, CultureInfo culture, ref object convertedExpression, ref string convertedStyle)
		{
			// Without a culture, parsing in the helper types follows the current thread's culture.
			if (culture == null)
			{
				culture = Thread.CurrentThread.CurrentCulture;
			}

			// Dispatches first on length and then on one character, which is a cheap filter before
			// the full case-insensitive comparison with the decoded name. Both outputs are cleared
			// first, so a style that matches no name returns false with a null value and a null
			// style.
			int i = Style.Length;
			convertedExpression = null;
			convertedStyle = null;

			switch (i)
			{
				// Length 5: one numeric style; the value is coerced to double and paired with its
				// target code.
				case 5:
					{
						if (Style[0] == 'f' || Style[0] == 'F')
						{
							if (Style.Equals(StringDecoder.GetString(22044), StringComparison.InvariantCultureIgnoreCase))
							{
								double d = DoubleType.FromObject(Expression, culture);
								convertedExpression = d;
								convertedStyle = StringDecoder.GetString(22042);
								return true;
							}
						}
						break;
					}
				// Length 6: two boolean styles; they set only the value and leave convertedStyle
				// null.
				case 6:
					{
						if (Style[0] == 'y' || Style[0] == 'Y')
						{
							if (Style.Equals(StringDecoder.GetString(22033), StringComparison.InvariantCultureIgnoreCase))
							{
								bool b = BooleanType.FromObject(Expression);
								convertedExpression = b;
								return true;
							}
						}
						else if (Style[0] == 'o' || Style[0] == 'O')
						{
							if (Style.Equals(StringDecoder.GetString(22510), StringComparison.InvariantCultureIgnoreCase))
							{
								bool b = BooleanType.FromObject(Expression);
								convertedExpression = b;
								return true;
							}
						}
					}
					break;
				// Length 7: one numeric style.
				case 7:
					{
						if (Style[0] == 'p' || Style[0] == 'P')
						{
							if (Style.Equals(StringDecoder.GetString(22503), StringComparison.InvariantCultureIgnoreCase))
							{
								double d = DoubleType.FromObject(Expression, culture);
								convertedExpression = d;
								convertedStyle = StringDecoder.GetString(22513);
								return true;
							}
						}
					}
					break;
				// Length 8: two numeric styles, told apart by the first letter.
				case 8:
					{
						if (Style[0] == 's' || Style[0] == 'S')
						{
							if (Style.Equals(StringDecoder.GetString(22479), StringComparison.InvariantCultureIgnoreCase))
							{
								double d = DoubleType.FromObject(Expression, culture);
								convertedExpression = d;
								convertedStyle = StringDecoder.GetString(22416);
								return true;
							}
						}
						else if (Style[0] == 'c' || Style[0] == 'C')
						{
							if (Style.Equals(StringDecoder.GetString(22395), StringComparison.InvariantCultureIgnoreCase))
							{
								double d = DoubleType.FromObject(Expression, culture);
								convertedExpression = d;
								convertedStyle = StringDecoder.GetString(22365);
								return true;
							}
						}
					}
					break;
				// Length 9: the sixth character separates a time style from a date style; both
				// coerce through DateType.FromObject.
				case 9:
					{
						if (Style[5] == 't' || Style[5] == 'T')
						{
							if (Style.Equals(StringDecoder.GetString(22335), StringComparison.InvariantCultureIgnoreCase))
							{
								DateTime d = DateType.FromObject(Expression, culture);
								convertedExpression = d;
								convertedStyle = StringDecoder.GetString(22283);
								return true;
							}
						}
						else if (Style[5] == 'd' || Style[5] == 'D')
						{
							if (Style.Equals(StringDecoder.GetString(22303), StringComparison.InvariantCultureIgnoreCase))
							{
								DateTime d = DateType.FromObject(Expression, culture);
								convertedExpression = d;
								convertedStyle = StringDecoder.GetString(21722);
								return true;
							}
						}
					}
					break;
				// Length 10: the seventh character selects among a boolean, a time, a date and a
				// numeric style.
				case 10:
					{
						switch (Style[6])
						{
							case 'A':
							case 'a':
								{
									if (Style.Equals(StringDecoder.GetString(21670), StringComparison.InvariantCultureIgnoreCase))
									{
										bool b = BooleanType.FromObject(Expression);
										convertedExpression = b;
										return true;
									}
								}
								break;
							case 'T':
							case 't':
								{
									if (Style.Equals(StringDecoder.GetString(21649), StringComparison.InvariantCultureIgnoreCase))
									{
										DateTime d = DateType.FromObject(Expression, culture);
										convertedExpression = d;
										convertedStyle = StringDecoder.GetString(21603);
										return true;
									}
								}
								break;
							case 'D':
							case 'd':
								{
									if (Style.Equals(StringDecoder.GetString(21629), StringComparison.InvariantCultureIgnoreCase))
									{
										DateTime d = DateType.FromObject(Expression, culture);
										convertedExpression = d;
										convertedStyle = StringDecoder.GetString(21622);
										return true;
									}
								}
								break;
							case 'I':
							case 'i':
								{
									if (Style.Equals(StringDecoder.GetString(21616), StringComparison.InvariantCultureIgnoreCase))
									{
										double d = DoubleType.FromObject(Expression, culture);
										convertedExpression = d;
										// NaN and infinity get the same style code (21599) that
										// the length-12 and length-14 cases use; finite values get
										// 21593.
										if (double.IsNaN(d) || double.IsInfinity(d))
										{
											convertedStyle = StringDecoder.GetString(21599);
										}
										else
										{
											convertedStyle = StringDecoder.GetString(21593);
										}
										return true;
									}
								}
								break;
						}
						break;
					}
				// Length 11: the eighth character chooses, and the two matches reuse the target
				// codes of the length-9 time and date styles.
				case 11:
					{
						if (Style[7] == 't' || Style[7] == 'T')
						{
							if (Style.Equals(StringDecoder.GetString(21586), StringComparison.InvariantCultureIgnoreCase))
							{
								DateTime d = DateType.FromObject(Expression, culture);
								convertedExpression = d;
								convertedStyle = StringDecoder.GetString(22283);
								return true;
							}
						}
						else if (Style[7] == 'd' || Style[7] == 'D')
						{
							if (Style.Equals(StringDecoder.GetString(21542), StringComparison.InvariantCultureIgnoreCase))
							{
								DateTime d = DateType.FromObject(Expression, culture);
								convertedExpression = d;
								convertedStyle = StringDecoder.GetString(21722);
								return true;
							}
						}
					}
					break;
				// Length 12: one date style mapped to code 21599.
				case 12:
					{
						if (Style[0] == 'g' || Style[0] == 'G')
						{
							if (Style.Equals(StringDecoder.GetString(21562), StringComparison.InvariantCultureIgnoreCase))
							{
								DateTime d = DateType.FromObject(Expression, culture);
								convertedExpression = d;
								convertedStyle = StringDecoder.GetString(21599);
								return true;
							}
						}
					}
					break;
				// Length 14: one numeric style, also mapped to code 21599.
				case 14:
					{
						if (Style[0] == 'g' || Style[0] == 'G')
						{
							if (Style.Equals(StringDecoder.GetString(21507), StringComparison.InvariantCultureIgnoreCase))
							{
								double d = DoubleType.FromObject(Expression, culture);
								convertedExpression = d;
								convertedStyle = StringDecoder.GetString(21599);
								return true;
							}
						}
					}
					break;
			}
			// Lengths 13 and above 14, and any unmatched name, end here with both outputs null.
			return false;
		}
		#endregion

		#region convert excel format
		internal static bool ConvertExcelFormat(FormatDefinition formatDef, out string excelFormat)
		{
			// Routes on the value's type code: all integer, decimal and floating types take the
			// number path, DateTime takes the date path.
			switch (Type.GetTypeCode(formatDef.ValueType))
			{
				case TypeCode.SByte:
				case TypeCode.Byte:
				case TypeCode.Int16:
				case TypeCode.UInt16:
				case TypeCode.Int32:
				case TypeCode.UInt32:
				case TypeCode.Int64:
				case TypeCode.UInt64:
				case TypeCode.Decimal:
				case TypeCode.Single:
				case TypeCode.Double:
					return ConvertNumberExcelFormat(formatDef, out excelFormat);
				case TypeCode.DateTime:
					return ConvertDateTimeExcelFormat(formatDef, out excelFormat);
			}
			// Other types such as Boolean, String or Char keep the format unchanged but report
			// failure, so the caller writes text.
			excelFormat = formatDef.OutputFormat;
			return false;
		}

		private static bool ConvertNumberExcelFormat(FormatDefinition formatDef, out string excelFormat)
		{
			excelFormat = formatDef.OutputFormat;

			// A nonzero currency culture wins over the general culture for both the
			// standard-format map and currency symbol detection.
			var cultureId = formatDef.CurrencyCultureId == 0 ? formatDef.CultureId : formatDef.CurrencyCultureId;
			if (Regex.IsMatch(excelFormat, StringDecoder.GetString(21947))) // this pattern tests if it's a phase of simple .NET standard number format.
			{
				string alikeFormat = MapNumberFormat(excelFormat, GetCultureInfo(cultureId));

				// No conversion happened, either because the result is the general code or because
				// the format came back unchanged, so this reports failure.
				if (alikeFormat == StringDecoder.GetString(21893) || alikeFormat == excelFormat)
					return false;

				excelFormat = alikeFormat;
			}

			// Custom patterns, and mapped standard ones, are then rewritten character by
			// character.
			if (!ConvertNumberFormatPattern(cultureId, ref excelFormat))
				return false;

			// A pattern that produced nothing becomes the general code instead of an empty code.
			if (string.IsNullOrEmpty(excelFormat))
				excelFormat = StringDecoder.GetString(21893);
			
			return true;
		}

		/// <summary>
		/// Turns a standard .NET numeric specifier into a custom pattern using the culture's cached
		/// map; anything else only gets a few fixed substring replacements. Returns null for an
		/// empty specifier.
		/// </summary>
		private static string MapNumberFormat(string dotNetNumberFormat, CultureInfo cultureInfo)
		{
			if (string.IsNullOrEmpty(dotNetNumberFormat))
				return null;
			IDictionary<string, FormatMapEntry> formatMap;
			// Two threads may both build a map for a new culture; TryAdd keeps the first and the
			// other thread uses its own equal copy.
			if (!NumberFormatMaps.TryGetValue(cultureInfo.Name, out formatMap))
			{
				formatMap = BuildNumberFormatMap(cultureInfo.NumberFormat);
				NumberFormatMaps.TryAdd(cultureInfo.Name, formatMap);
			}
			FormatMapEntry entry;
			// The specifier must be one mapped letter, optionally followed by digits, so a letter
			// followed by a non-digit falls through to the replacements.
			if (formatMap.TryGetValue(dotNetNumberFormat[0].ToString().ToLower(), out entry) &&
				(dotNetNumberFormat.Length == 1 || char.IsDigit(dotNetNumberFormat[1])))
			{
				int precision;
				// A bare letter, or digits too large for an int, makes TryParse fail and selects
				// DefaultPrecision.
				if (!int.TryParse(dotNetNumberFormat.Substring(1), out precision))
				{
					precision = entry.DefaultPrecision;
				}

				// With precision 3 this gives "000"; for a non-integral entry it is prefixed with
				// GetString(21917) and then placed into the entry's {0} slot.
				string precisionPlaceHolder = precision > 0 ? new string('0', precision) : string.Empty;
				if (!entry.IsIntegral && precision > 0)
				{
					precisionPlaceHolder = StringDecoder.GetString(21917) + precisionPlaceHolder;
				}

				return string.Format(entry.Format, precisionPlaceHolder);
			}
			// Four fixed substring replacements, three of which share one replacement text.
			return dotNetNumberFormat
				.Replace(StringDecoder.GetString(21919), StringDecoder.GetString(21915))
				.Replace(StringDecoder.GetString(21911), StringDecoder.GetString(21907))
				.Replace(StringDecoder.GetString(21871), StringDecoder.GetString(21907))
				.Replace(StringDecoder.GetString(21864), StringDecoder.GetString(21907));
		}

		/// <summary>
		/// Entries tied to the culture take its currency, number or percent decimal digits as their
		/// default precision; the rest use fixed precision or integrality.
		/// </summary>
		private static IDictionary<string, FormatMapEntry> BuildNumberFormatMap(NumberFormatInfo numberFormatInfo)
		{
			var formatMap = new Dictionary<string, FormatMapEntry>();
			formatMap[StringDecoder.GetString(21829)] = new FormatMapEntry(GenerateCurrencyFormat(numberFormatInfo), numberFormatInfo.CurrencyDecimalDigits, false);
			formatMap[StringDecoder.GetString(21831)] = new FormatMapEntry(GenerateNumberFormat(numberFormatInfo, StringDecoder.GetString(21825)), true);
			formatMap[StringDecoder.GetString(21797)] = new FormatMapEntry(StringDecoder.GetString(21799), 6);
			formatMap[StringDecoder.GetString(21817)] = new FormatMapEntry(GenerateNumberFormat(numberFormatInfo, StringDecoder.GetString(21819)), numberFormatInfo.NumberDecimalDigits);
			formatMap[StringDecoder.GetString(21814)] = new FormatMapEntry(StringDecoder.GetString(21808), false);
			formatMap[StringDecoder.GetString(21768)] = new FormatMapEntry(GenerateNumberFormat(numberFormatInfo, StringDecoder.GetString(21770)), numberFormatInfo.NumberDecimalDigits);
			formatMap[StringDecoder.GetString(21789)] = new FormatMapEntry(StringDecoder.GetString(21791), numberFormatInfo.PercentDecimalDigits);
			formatMap[StringDecoder.GetString(21777)] = new FormatMapEntry(StringDecoder.GetString(21808), false);
			formatMap[StringDecoder.GetString(21779)] = new FormatMapEntry(StringDecoder.GetString(21808), true);
			return formatMap;
		}

		/// <summary>
		/// Builds a two-section code from the culture's positive and negative currency patterns
		/// joined by GetString(21229), then swaps the placeholder tokens for the culture's currency
		/// symbol and negative sign and replaces one further token.
		/// </summary>
		private static string GenerateCurrencyFormat(NumberFormatInfo numberFormatInfo)
		{
			var sb = new StringBuilder();
			// An index not below the table length uses entry 0.
			sb.Append(numberFormatInfo.CurrencyPositivePattern < positiveCurrencyPatterns.Length ? positiveCurrencyPatterns[numberFormatInfo.CurrencyPositivePattern] : positiveCurrencyPatterns[0]);
			sb.Append(StringDecoder.GetString(21229));
			sb.Append(numberFormatInfo.CurrencyNegativePattern < negativeCurrencyPatterns.Length ? negativeCurrencyPatterns[numberFormatInfo.CurrencyNegativePattern] : negativeCurrencyPatterns[0]);
			sb.Replace(StringDecoder.GetString(21231), numberFormatInfo.CurrencySymbol);
			sb.Replace(StringDecoder.GetString(21225), numberFormatInfo.NegativeSign);
			sb.Replace(StringDecoder.GetString(21227), StringDecoder.GetString(21221));
			return sb.ToString();
		}

		/// <summary>
		/// Prefixes GetString(21239), appends the culture's negative-number pattern, then puts the
		/// negative sign and the given number text in place of their tokens.
		/// </summary>
		private static string GenerateNumberFormat(NumberFormatInfo numberFormatInfo, string number)
		{
			var sb = new StringBuilder(StringDecoder.GetString(21239));
			// An out-of-range pattern index uses entry 1, not entry 0 as in
			// GenerateCurrencyFormat.
			sb.Append(numberFormatInfo.NumberNegativePattern < negativeNumberPatterns.Length ? negativeNumberPatterns[numberFormatInfo.NumberNegativePattern] : negativeNumberPatterns[1]);
			sb.Replace(StringDecoder.GetString(21234), numberFormatInfo.NegativeSign);
			sb.Replace(StringDecoder.GetString(21196), number);
			return sb.ToString();
		}

		/// <summary>
		/// Walks the pattern once and appends its spreadsheet form to sb. It keeps digit
		/// placeholders, separators and bracket sections, rewrites exponents, tags currency symbols
		/// with a locale and escapes literals through ConvertCommonPattern. section counts ';'
		/// separators for the four-section check at the end.
		/// </summary>
		private static bool ConvertNumberFormatPattern(int currencyCultureId, ref string excelFormat)
		{
			StringBuilder sb = new StringBuilder();
			string outputFormat = excelFormat;
			bool hasDigitOrPlaceHolder = false;
			string currencySymbol = null;
			// Culture 0 skips currency detection, and an id that GetCultureInfo cannot resolve
			// leaves no symbol, so cyLength is 0.
			if (currencyCultureId != 0)
			{
				CultureInfo cultureInfo = GetCultureInfo(currencyCultureId);
				if (cultureInfo != null)
				{
					currencySymbol = cultureInfo.NumberFormat.CurrencySymbol;
				}
			}
			int cyLength = currencySymbol == null ? 0 : currencySymbol.Length;

			int section = 0;

			for (int pos = 0, endPos = outputFormat.Length; pos < endPos; pos++)
			{
				// Checks for the symbol before the switch, so a multi-character symbol is matched
				// as a whole before any of its characters are looked at alone.
				if (cyLength > 0 && pos + cyLength - 1 < endPos && outputFormat.Substring(pos, cyLength) == currencySymbol)
				{
					sb.Append(StringDecoder.GetString(21198));
					sb.Append(currencySymbol);
					sb.Append(StringDecoder.GetString(21195));
					// The culture id is written in lowercase hex: 1041 becomes "411".
					sb.Append(Convert.ToString(currencyCultureId, 16));
					sb.Append(StringDecoder.GetString(21189));
					// Skips the rest of the symbol; the loop's pos++ then moves past its last
					// character.
					pos += cyLength - 1;
					continue;
				}

				char c = outputFormat[pos];
				switch (c)
				{
					// Only these three mark a digit placeholder, which the exponent rule below
					// needs.
					case '#':
					case '.':
					case '0':
						sb.Append(c);
						hasDigitOrPlaceHolder = true;
						break;
					case '%':
					case ',':
						sb.Append(c);
						break;
					// Each section starts without a digit, so an E at the start of a section is
					// treated as literal text.
					case ';':
						++section;
						sb.Append(c);
						hasDigitOrPlaceHolder = false; // reset
						break;
					case 'E':
					case 'e': 
						//We can't ignore the case here, because excel has the general number format(0.00%\u3000;[Red]\-0.00%\u3000) using "E-0" to present the scientific number
						{
							// An E with no digit placeholder before it in this section is escaped
							// as literal text.
							if(!hasDigitOrPlaceHolder)
							{
								sb.Append('\\');
								sb.Append(c);
								continue;
							}

							StringBuilder ss = new StringBuilder(c.ToString());
							bool hasSignFlag = false;

							// A trailing E is escaped as a literal.
							if(pos + 1 >= endPos)
							{
								sb.Append('\\');
								sb.Append(ss);
								continue;
							}

							char j = outputFormat[++pos];
							// An E right before a section separator is literal; pos-- lets the
							// loop process the ';' again.
							if(j == ';')
							{
								sb.Append('\\');
								sb.Append(ss);
								pos--;
								continue;
							}

							//sign
							if (j == '-' || j == '+')
							{
								hasSignFlag = true;
								ss.Append(j);
								if(pos+1>=endPos)
								{
									sb.Append('\\');
									sb.Append(ss);
									break;
								}

								j = outputFormat[++pos];
							}

							// Without a digit after the optional sign the E and sign are escaped,
							// and pos-- returns so the next loop pass reprocesses the non-digit.
							if(!char.IsNumber(j))
							{
								sb.Append('\\');
								sb.Append(ss);
								pos--;
								continue;
							}

							// Without an explicit sign, '-' is inserted, so "0E5" becomes "E-5"
							// and "0.00e+3" becomes "E+3".
							if(!hasSignFlag)
							{
								ss.Append('-');
							}
							// Forces uppercase: a lowercase 'e' that starts a valid exponent is
							// written as 'E'.
							ss[0] = 'E';

							// exp
							do
							{
								// Copies all consecutive digits; the loop ends at the first
								// non-digit or at the end of the pattern.
								ss.Append(j);
								if(++pos >= endPos)
									break;
								j = outputFormat[pos];
							} while (char.IsNumber(j));

							sb.Append(ss);
							// Steps back so the outer pos++ lands on the first character after the
							// exponent digits.
							pos--;
						}
						break;
					case '[':
						//Excel only supports [DBNum1],[DBNum2],[DBNum3],[Black],[Blue][Cyan][Green][Magenta][Red][White][Yellow] .
						{
							// Copies the bracket and its contents verbatim; without a closing ']'
							// nothing is appended for '[' and the following characters are
							// processed normally.
							int pend = outputFormat.IndexOf(']', pos);
							if (pend > pos)
							{
								sb.Append(outputFormat.Substring(pos, pend - pos + 1));
								pos = pend;
							}
						}
						break;
					default:
						// ConvertCommonPattern always returns true here, so this path never fails.
						if (!ConvertCommonPattern(ref pos, excelFormat, sb))
							return false;
						break;
				}
			}

			// Exactly three separators mean four sections.
			if (section == 3)
			{
				// Rewrites the fourth section only when it is non-empty and contains none of the
				// three tokens 21191, 21185 and 21187.
				var array = sb.ToString().Split(';');
				if (array.Length == 4 && !array[3].Contains(StringDecoder.GetString(21191)) && !array[3].Contains(StringDecoder.GetString(21185)) && array[3].Length > 0 && !array[3].Contains(StringDecoder.GetString(21187)))
				{
					//If the third section have something and it does not contain color statement, we must have the fourth section,
					//so the color statement is in the fourth section but we only conver them to 3 sections in builder.
					array[3] = StringDecoder.GetString(21185) + array[3] + StringDecoder.GetString(21185);
					sb.Clear();
					sb.Append(array[0]).Append(';').Append(array[1]).Append(';').Append(array[2]).Append(';').Append(array[3]);
				}
			}
			excelFormat = sb.ToString();
			return true;
		}

		/// <summary>
		/// Expands a one-letter standard format to the culture's full pattern, converts that
		/// pattern, and prefixes a hex locale token when the culture is not invariant or the format
		/// was marked invariant. Returns false for an empty format, an unknown culture or any
		/// unconvertible specifier.
		/// </summary>
		private static bool ConvertDateTimeExcelFormat(FormatDefinition formatDef, out string excelFormat)
		{
			excelFormat = formatDef.OutputFormat;
			if (string.IsNullOrEmpty(excelFormat))
			{
				excelFormat = null;
				return false;
			}
			bool invariant = false;

			// GetCultureInfo returns null for an id it cannot construct, which ends the
			// conversion.
			var culture = GetCultureInfo(formatDef.CultureId);
			if (culture == null)
				return false;

			if (excelFormat.Length == 1)
			{
				// These four single-letter formats take the invariant culture id in the locale
				// prefix.
				if (excelFormat == StringDecoder.GetString(21474) || excelFormat == StringDecoder.GetString(21490) || excelFormat == StringDecoder.GetString(21462) || excelFormat == StringDecoder.GetString(21416))
				{
					// All standard date and time format strings result in text equal between different cultures.
					invariant = true;
				}
				if (!ConvertDateTimeFormatStandard(culture, ref excelFormat))
					return false;
			}

			// The expanded standard pattern, or the custom pattern, is converted in the same pass.
			if (!ConvertDateTimeFormatPattern(culture, ref excelFormat))
				return false;
			
			// Culture 0 without the invariant flag gets no prefix; the non-short-circuit '|' gives
			// the same result as '||' here.
			if (formatDef.CultureId != 0 | invariant)
			{
				int cultureId = ConvertCalendarCultureID(
					invariant ? 
						INVARIANT_CULTURE_LCID : 
						formatDef.CultureId
				);
				// The id is remapped first and written in lowercase hex, so invariant id 127
				// becomes "7f" and 0x0401 becomes "1060401".
				excelFormat = string.Format(StringDecoder.GetString(21379), Convert.ToString(cultureId, 16)) + excelFormat;
			}
			
			return true;
		}

		/// <summary>
		/// Replaces a one-letter standard format with the first pattern the culture lists for it;
		/// returns false for one excluded letter and for letters the culture does not recognise.
		/// </summary>
		private static bool ConvertDateTimeFormatStandard(CultureInfo culture, ref string excelFormat)
		{
			if (excelFormat == StringDecoder.GetString(21313))
				return false;

			try
			{
				// GetAllDateTimePatterns throws ArgumentException for a character that is not a
				// standard format, which becomes false.
				excelFormat = culture.DateTimeFormat.GetAllDateTimePatterns(excelFormat[0])[0];
			}
			catch (ArgumentException)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Converts a .NET custom date/time pattern character by character into sb. patterns
		/// records every date/time letter in order and drives both the separator logic in
		/// processPattern and the final minutes-only check. Time zone, fractional second and 'K'
		/// specifiers make it return false.
		/// </summary>
		private static bool ConvertDateTimeFormatPattern(CultureInfo culture, ref string excelFormat)
		{
			var sb = new StringBuilder();
			var patterns = new StringBuilder();
			int lastPatternPos = -1;
			bool inSingleCustomFormat = false;
			bool lastIsSingleCustomFormat = false;
			// True only when the culture has neither an AM nor a PM designator; then 't'
			// specifiers produce nothing.
			bool isLocalTimeString = string.IsNullOrEmpty(culture.DateTimeFormat.AMDesignator) && string.IsNullOrEmpty(culture.DateTimeFormat.PMDesignator);
			char[] outputFormatChars = excelFormat.ToCharArray();
			int pos = 0, endPos = outputFormatChars.Length;
			// Records a date/time letter. When it follows a '%' single specifier, or is itself a
			// '%' specifier placed right after another letter, and repeats the previous letter,
			// GetString(22030) is placed between them. Without it the two letters would sit
			// together and form one doubled specifier: "%dd" keeps two separate 'd' specifiers.
			Action<char> processPattern = c =>
			{
				// lastPatternPos == pos - 2 means exactly one character, the '%', lies between the
				// previous letter and this one.
				if (lastIsSingleCustomFormat || inSingleCustomFormat && lastPatternPos >= 0 && lastPatternPos == pos - 2)
				{
					if (patterns[patterns.Length - 1] == c)
					{
						sb.Append(StringDecoder.GetString(22030));
					}
				}
				lastIsSingleCustomFormat = inSingleCustomFormat;
				lastPatternPos = pos;
				patterns.Append(c);
			};
			while (pos < endPos)
			{
				char c = outputFormatChars[pos];
				// '%' writes nothing; it only marks the next character as a single-letter
				// specifier.
				if (c == '%')
				{
					inSingleCustomFormat = true;
					pos++;
					continue;
				}
				switch (c)
				{
					#region Era

					case 'g':
						//only handle legacy Japanese yymmdd as Heisei (Japanese government introduced this from Jan. 8, 1989).
						if ((pos < endPos - 1) && (outputFormatChars[pos + 1] == 'g'))
						{
							pos++;
						}
						// One or two 'g' both become the same era token.
						sb.Append(StringDecoder.GetString(21250));
						break;

					#endregion

					#region time zone

					case 'K':
						return false;

					#endregion

					#region GMT timezone

					case 'z': // 'z[z]' in .Net, signed offset in hour-digit[s] to Greenwich Mean Time
						return false;

					#endregion

					#region current second ticks

					case 'F':
					case 'f':
					// the precision mismatch can't be simply solved by 'yyyy/mm/dd hh:mm:ss.0\0000000'
						return false;

					#endregion

					#region am/pm designator

					// Only the letter is recorded; the output is one of two fixed designator
					// tokens instead of the letter.
					case 't':
						if (!isLocalTimeString)
						{
							processPattern(c);
							bool isSinglePattern = true;

							// Consumes any further 't', so "t" gives token 20713 while "tt" or
							// longer gives token 20687.
							while ((pos + 1 < endPos) && (outputFormatChars[pos + 1] == 't'))
							{
								isSinglePattern = false;
								pos++;
							}
							if (isSinglePattern)
							{
								sb.Append(StringDecoder.GetString(20713));
							}
							else
							{
								sb.Append(StringDecoder.GetString(20687));
							}
						}
						break;

					#endregion

					#region date-time chars

					// These letters are copied as they are and recorded for the checks above and
					// below.
					case 'H': // 24-hour
					case 'M': // invalid for yyyy/mm/dd but valid for once more '\mm'
					case 'Y':
					case 'd':
					case 'h': // 12-hour
					case 'm':
					case 's':
					case 'y':
						processPattern(c);
						sb.Append(c);
						break;

					#endregion

					#region period chars

					// A period is escaped so it stays a literal dot.
					case '.':
						sb.Append('\\');
						sb.Append(c);
						break;

					// The culture's date separator is written with each of its characters escaped,
					// so a multi-character separator stays literal.
					case '/':
						foreach (char dateSep in culture.DateTimeFormat.DateSeparator)
						{
							sb.Append('\\');
							sb.Append(dateSep);
						}
						break;

					// The time separator is written the same way as the date separator.
					case ':':
						foreach (char timeSep in culture.DateTimeFormat.TimeSeparator)
						{
							sb.Append('\\');
							sb.Append(timeSep);
						}
						break;

					#endregion

					default:
						if (!ConvertCommonPattern(ref pos, excelFormat, sb))
							return false;
						break;
				}
				// The single-specifier flag lasts for only one character.
				inSingleCustomFormat = false;
				pos++;
			}
			// A pattern whose only letters are 'm' is rejected; an empty patterns buffer passes.
			if (patterns.Length > 0)
			{
				bool validPatterns = true;
				foreach (char p in patterns.ToString())
				{
					if (p != 'm')
					{
						validPatterns = false;
						break;
					}
				}
				if (validPatterns)
				{
					//Only one Months pattern in excel format, and the value will be the minute value. 
					//Here we can't distinguish M means Month or Minute in dotNet .
					return false;
				}
			}

			excelFormat = sb.ToString();

			return true;
		}

		/// <summary>
		/// Returns the mapped id when cultureId is in the table and cultureId itself otherwise:
		/// 0x0C04 becomes 0x0809, while any unlisted id, including the invariant LCID, passes
		/// through.
		/// </summary>
		private static int ConvertCalendarCultureID(int cultureId)
		{
			//The calendars of some cultures in Excel do NOT correspond with the dotNet calendars
			//So we need to remap the cultures to a culture using the correct calendar in Excel
			if (_specialCalendarCultures == null)
			{
				lock(_lockObj)
				{
					if (_specialCalendarCultures == null)
					{
						_specialCalendarCultures = new Dictionary<int, int>();
						//Arabic - Saudi Arabia
						_specialCalendarCultures.Add(0x0401, 0x01060401);

						//Thai
						_specialCalendarCultures.Add(0x041E, 0x01070000);

						//Divehi
						_specialCalendarCultures.Add(0x0465, 0x01060465);

						//Dari
						_specialCalendarCultures.Add(0x048C, 0x0006048C);

						//Pashto
						_specialCalendarCultures.Add(0x0463, 0x00060463);

						//Chinese - Hong Kong
						_specialCalendarCultures.Add(0x0C04, 0x0809);
					}
				}
			}
			int result;
			if (_specialCalendarCultures.TryGetValue(cultureId, out result))
			{
				return result;
			}
			return cultureId;
		}
		#endregion

		/// <summary>
		/// Culture 0 means invariant; an id that CultureInfo cannot construct yields null instead
		/// of an exception, and each caller handles null differently.
		/// </summary>
		static CultureInfo GetCultureInfo(int cultureId)
		{
			if (cultureId == 0)
				return CultureInfo.InvariantCulture;

			try
			{
				return new CultureInfo(cultureId);
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// Copies one literal construct starting at index into sb and leaves index on its last
		/// consumed character, because each caller advances by one after the call. Always returns
		/// true.
		/// </summary>
		static bool ConvertCommonPattern(ref int index, string chars, StringBuilder sb)
		{
			char c = chars[index];
			int length = chars.Length;
			switch (c)
			{
				// These characters are copied without escaping.
				case '-':
				case '+':
				case '(':
				case ')':
				case '$':
				case ' ':
					sb.Append(c);
					break;
				// Keeps the escape and the character after it; a trailing backslash is dropped.
				case '\\':
					if (++index < length)
					{
						sb.Append(c);
						sb.Append(chars[index]);
					}
					break;
				// Single- and double-quoted runs are both written in double quotes; an unclosed
				// run extends to the end and still gets a closing quote.
				case '"':
				case '\'':
					bool dblQuot = c == '"';
					sb.Append('"');
					int j;
					for (j = index + 1; j < length; j++)
					{
						char a = chars[j];
						if (dblQuot ? a == '"' : a == '\'')
						{
							++j;
							break;
						}
						{
							//Excel doesn't support double quote in double quote string
							if (a == '"')
							{
								// The double quote being copied ends the current quoted run,
								// GetString(20942) goes between, and the copied quote opens a new
								// run.
								sb.Append('"');
								sb.Append(StringDecoder.GetString(20942));
							}
							sb.Append(a);
						}
					}
					sb.Append('"');
					// For "'ab'x" starting at 0, the closing quote is at 3 and j becomes 4, so
					// index is 3 and the caller continues at 'x'.
					index = j - 1;
					break;
				// An underscore is copied together with the character after it; at the end of the
				// pattern it becomes GetString(20932) instead.
				case '_':
					if (index + 1 >= length)
					{
						sb.Append(StringDecoder.GetString(20932));
					}
					else
					{
						sb.Append(c);
						sb.Append(chars[++index]);
					}
				break;
				// A NUL character becomes the escaped text \0.
				case '\0':
					sb.Append('\\');
					sb.Append('0');
					break;
				// Every other character is escaped so it appears as a literal.
				default:
					sb.Append('\\');
					sb.Append(c);
					break;
			}
			return true;
		}

		#region FormatDefinition

		/// <summary>
		/// Immutable cache key for ConvertedFormats; equality and hash cover all four fields, so
		/// changing any one of them gives a separate cache entry.
		/// </summary>
		internal sealed class FormatDefinition
		{
			private readonly string _outputFormat;
			private readonly Type _valueType;
			private readonly int _cultureId;
			private readonly int _currencyCultureId;

			/// <summary>
			/// Both reference arguments are required, since Equals and GetHashCode call methods on
			/// them without null checks.
			/// </summary>
			public FormatDefinition(string outputFormat, Type valueType, int cultureId, int currencyCultureId)
			{
				if (outputFormat == null)
					throw new ArgumentNullException(StringDecoder.GetString(22132));
				if (valueType == null)
					throw new ArgumentNullException(StringDecoder.GetString(22054));

				_outputFormat = outputFormat;
				_valueType = valueType;
				_cultureId = cultureId;
				_currencyCultureId = currencyCultureId;
			}

			public string OutputFormat
			{
				get { return _outputFormat; }
			}

			public Type ValueType
			{
				get { return _valueType; }
			}

			public int CultureId
			{
				get { return _cultureId; }
			}

			public int CurrencyCultureId
			{
				get { return _currencyCultureId; }
			}

			public override bool Equals(object obj)
			{
				FormatDefinition other = obj as FormatDefinition;
				if (other == null)
					return false;
				return OutputFormat == other.OutputFormat
						&& ValueType.Equals(other.ValueType)
						&& CultureId == other.CultureId
						&& CurrencyCultureId == other.CurrencyCultureId;
			}

			/// <summary>
			/// XOR of the four hashes; equal definitions always hash equally, which the dictionary
			/// needs.
			/// </summary>
			public override int GetHashCode()
			{
				return OutputFormat.GetHashCode() ^ ValueType.GetHashCode() ^ CultureId.GetHashCode()
						^ CurrencyCultureId.GetHashCode();
			}
		}

		#endregion

		#region VBHelper for format convert
		/// <summary>
		/// Conversion helpers that turn values into strings, compare strings and parse the
		/// hex/octal literals used by DoubleType and BooleanType.
		/// </summary>
		private class StringType
		{
			const string GENERAL_FORMAT = "G"; // General format
			public static string FromObject(object Value)
			{
				return FromObject(Value, null);
			}

			/// <summary>
			/// Handles IConvertible values by type code and one-dimensional char arrays; SByte,
			/// unsigned integers and other types end in InvalidCastException. Null returns null.
			/// </summary>
			public static string FromObject(object Value, System.Globalization.CultureInfo culture)
			{
				if (Value == null)
				{
					return null;
				}

				IConvertible ValueInterface = null;
				if (Value is IConvertible)
					ValueInterface = (IConvertible)Value;

				if (ValueInterface != null)
				{
					switch (ValueInterface.GetTypeCode())
					{
						case TypeCode.Boolean:
							return StringType.FromBoolean(ValueInterface.ToBoolean(culture));
						case TypeCode.Byte:
							return StringType.FromByte(ValueInterface.ToByte(culture));
						case TypeCode.Int16:
							return StringType.FromShort(ValueInterface.ToInt16(culture));
						case TypeCode.Int32:
							return StringType.FromInteger(ValueInterface.ToInt32(culture));
						case TypeCode.Int64:
							return StringType.FromLong(ValueInterface.ToInt64(culture));
						case TypeCode.Single:
							// Single, Double and Decimal use the culture's number format, or the
							// thread culture when culture is null.
							return StringType.FromSingle(ValueInterface.ToSingle(culture), culture?.NumberFormat);
						case TypeCode.Double:
							return StringType.FromDouble(ValueInterface.ToDouble(culture), culture?.NumberFormat);
						case TypeCode.Decimal:
							return StringType.FromDecimal(ValueInterface.ToDecimal(culture), culture?.NumberFormat);
						case TypeCode.String:
							return ValueInterface.ToString(culture);
						case TypeCode.Char:
							return StringType.FromChar(ValueInterface.ToChar(culture));
						case TypeCode.DateTime:
							return StringType.FromDate(ValueInterface.ToDateTime(culture));
					}
				}

				// Non-convertible char arrays are turned into a string through CharArrayType.
				if (Value is char[] && ((char[])Value).Rank == 1)
				{
					return new String(FormatConverter.CharArrayType.FromObject(Value));
				}

				throw new InvalidCastException(StringDecoder.GetString(20770) + Value.ToString());
			}

			public static string FromBoolean(bool Value)
			{
				if (Value)
				{
					return bool.TrueString;
				}
				return bool.FalseString;
			}

			public static string FromByte(byte Value)
			{
				return Value.ToString(null, null);
			}

			public static string FromShort(short Value)
			{
				return Value.ToString(null, null);
			}

			public static string FromInteger(int Value)
			{
				return Value.ToString(null, null);
			}

			public static string FromLong(long Value)
			{
				return Value.ToString(null, null);
			}

			public static string FromSingle(float Value)
			{
				return FromSingle(Value, null);
			}

			public static string FromSingle(float Value, System.Globalization.NumberFormatInfo NumberFormat)
			{
				return Value.ToString(null, NumberFormat);
			}

			public static string FromDouble(double Value)
			{
				return FromDouble(Value, null);
			}

			/// <summary>
			/// Formats with the fixed format string 20744; FromDecimal below uses 20746.
			/// </summary>
			public static string FromDouble(double Value, System.Globalization.NumberFormatInfo NumberFormat)
			{
				return Value.ToString(StringDecoder.GetString(20744), NumberFormat);
			}

			public static string FromDecimal(decimal Value)
			{
				return FromDecimal(Value, null);
			}

			public static string FromDecimal(decimal Value, System.Globalization.NumberFormatInfo NumberFormat)
			{
				return Value.ToString(StringDecoder.GetString(20746), NumberFormat);
			}

			public static string FromChar(char Value)
			{
				return Value.ToString();
			}

			/// <summary>
			/// Picks one of three output formats depending on whether the date part or the time
			/// part is empty.
			/// </summary>
			public static string FromDate(DateTime Value)
			{
				long lTime = Value.TimeOfDay.Ticks;
				// Ticks equal to TimeOfDay.Ticks means the date part is the minimum date; that
				// value and the year-1899 day checked here both count as time-only.
				if (lTime == Value.Ticks || (Value.Year == 1899 && Value.Month == 12 && Value.Day == 30))
				{
					return Value.ToString(StringDecoder.GetString(20740), null);
				}
				else
				{
					// Midnight on any other day is written with the date-only format.
					if (lTime == 0)
					{
						return Value.ToString(StringDecoder.GetString(20742), null);
					}
					else
					{
						return Value.ToString(StringDecoder.GetString(20736), null);
					}
				}
			}

			public static int StrCmp(string sLeft, string sRight, bool TextCompare)
			{
				return StrCmp(sLeft, sRight, TextCompare, null);
			}

			/// <summary>
			/// Null strings compare as empty. A text compare uses the culture and ignores case,
			/// kana type, non-spacing marks and width; otherwise the comparison is ordinal.
			/// </summary>
			public static int StrCmp(string sLeft, string sRight, bool TextCompare, System.Globalization.CultureInfo culture)
			{
				if (culture == null)
				{
					culture = System.Threading.Thread.CurrentThread.CurrentCulture;
				}

				if (sLeft == null)
				{
					sLeft = "";
				}
				if (sRight == null)
				{
					sRight = "";
				}

				if (TextCompare)
				{
					return culture.CompareInfo.Compare(sLeft, sRight,
						System.Globalization.CompareOptions.IgnoreCase
						| System.Globalization.CompareOptions.IgnoreKanaType
						| System.Globalization.CompareOptions.IgnoreNonSpace
						| System.Globalization.CompareOptions.IgnoreWidth);
				}
				else
				{
					return string.CompareOrdinal(sLeft, sRight);
				}
			}

			/// <summary>
			/// Recognises "&amp;h" hex and "&amp;o" octal literals after optional spaces or
			/// ideographic spaces: "&amp;h1F" sets 31 and "  &amp;o17" sets 15. Returns false when
			/// another character comes before '&amp;' or when there is no '&amp;'; any other letter
			/// after '&amp;' throws FormatException.
			/// </summary>
			public static bool IsHexOrOctValue(string Value, ref long i64Value)
			{
				char cTempChar;
				int i = 0;
				int iLength = Value.Length;

				for (; i < iLength; i++)
				{
					cTempChar = Value[i];
					if (cTempChar == '&')
					{
						break;
					}
					else
					{
						if ((cTempChar != ' ') && (cTempChar != '\u3000'))
						{
							return false;
						}
					}
				}
				if (i >= iLength)
				{
					return false;
				}

				// The prefix letters are matched case-sensitively, so "&H1F" throws instead of
				// parsing.
				cTempChar = Value[i + 1];
				string sTemp = Value.Substring(i + 2);
				if (cTempChar == 'h')
				{
					i64Value = Convert.ToInt64(sTemp, 16);
					return true;
				}
				else
				{
					if (cTempChar == 'o')
					{
						i64Value = Convert.ToInt64(sTemp, 8);
						return true;
					}
				}
				throw new FormatException();
			}
		}

		/// <summary>
		/// Coerces objects and strings to double for the numeric named styles in FormatNamed.
		/// </summary>
		internal class DoubleType
		{
			static double DecimalToDouble(IConvertible ValueInterface)
			{
				return Convert.ToDouble(ValueInterface.ToDecimal(null));
			}

			public static double FromObject(object Value, System.Globalization.CultureInfo culture)
			{
				return FromObject(Value, null, culture);
			}

			/// <summary>
			/// Null gives 0 and Boolean gives 0 or 1. Integer, floating and decimal codes convert
			/// directly and strings are parsed; SByte, unsigned integers, Char and DateTime throw
			/// InvalidCastException.
			/// </summary>
			public static double FromObject(object Value, System.Globalization.NumberFormatInfo NumberFormat, System.Globalization.CultureInfo culture)
			{
				if (Value == null)
				{
					return 0;
				}
				IConvertible ValueInterface = null;
				// A value that is not IConvertible leaves ValueInterface null and reaches the
				// InvalidCastException below.
				try
				{
					ValueInterface = (IConvertible)Value;
				}
				catch (Exception)
				{
				}

				if (ValueInterface != null)
				{
					switch (ValueInterface.GetTypeCode())
					{
						case TypeCode.Boolean:
							if (!ValueInterface.ToBoolean(null))
							{
								return 0;
							}
							return 1;
						case TypeCode.Byte:
							if (Value is Byte)
								return (Byte)Value;
							return ValueInterface.ToByte(null);
						case TypeCode.Int16:
							if (Value is Int16)
								return (Int16)Value;
							return ValueInterface.ToInt16(null);
						case TypeCode.Int32:
							if (Value is Int32)
								return (Int32)Value;
							return ValueInterface.ToInt32(null);
						case TypeCode.Int64:
							if (Value is Int64)
								return (Int64)Value;
							return ValueInterface.ToInt64(null);
						case TypeCode.Single:
							if (Value is Single)
								return (Single)Value;
							return ValueInterface.ToSingle(null);
						case TypeCode.Double:
							if (Value is Double)
								return (Double)Value;
							return ValueInterface.ToDouble(null);
						case TypeCode.Decimal:
							return DecimalToDouble(ValueInterface);
						// Strings go through hex/octal detection and then culture-aware parsing.
						case TypeCode.String:
							return FromString(ValueInterface.ToString(culture), NumberFormat, culture);
					}
				}

				throw new InvalidCastException(StringDecoder.GetString(20738) + Value.ToString() + StringDecoder.GetString(24303));
			}

			/// <summary>
			/// Null gives 0; "&amp;h"/"&amp;o" literals are returned as their integer value, and
			/// other text is parsed. A FormatException from either step is rethrown as
			/// InvalidCastException.
			/// </summary>
			public static double FromString(string Value, System.Globalization.NumberFormatInfo NumberFormat, System.Globalization.CultureInfo culture)
			{
				long Result64 = 0;
				if (Value == null)
				{
					return 0;
				}

				try
				{
					if (StringType.IsHexOrOctValue(Value, ref Result64))
					{
						return Result64;
					}
					else
					{
						return Parse(Value, NumberFormat, culture);
					}
				}
				catch (FormatException e)
				{
					throw new InvalidCastException(StringDecoder.GetString(24314) + e.ToString());
				}
			}

			public static double Parse(string Value, CultureInfo culture)
			{
				return Parse(Value, culture.NumberFormat, culture);
			}

			/// <summary>
			/// A first attempt with NumberStyles.Any, then one retry when the first fails.
			/// </summary>
			public static double Parse(string Value, NumberFormatInfo NumberFormat, CultureInfo culture)
			{
				try
				{
					return double.Parse(Value, NumberStyles.Any, NumberFormat);
				}
				catch (Exception EX)
				{
					if (NumberFormat == null)
					{
						NumberFormat = Thread.CurrentThread.CurrentCulture.NumberFormat;
					}

					// NumberStyles.Any includes AllowCurrencySymbol, under which double.Parse
					// reads the currency decimal separator. When that differs from the number
					// decimal separator and the text contains the latter, the retry drops the
					// currency flag so the number separator is used.
					if (StringType.StrCmp(NumberFormat.CurrencyDecimalSeparator, NumberFormat.NumberDecimalSeparator, false) != 0)
					{
						// InternalInStrBinary returns -1 when not found, so adding 1 gives zero
						// only on a miss.
						if (InternalInStrBinary(0, Value, NumberFormat.NumberDecimalSeparator) + 1 != 0)
						{
							return double.Parse(Value,
												NumberStyles.AllowDecimalPoint |
												NumberStyles.AllowExponent |
												NumberStyles.AllowLeadingSign |
												NumberStyles.AllowLeadingWhite |
												NumberStyles.AllowParentheses |
												NumberStyles.AllowThousands |
												NumberStyles.AllowTrailingSign |
												NumberStyles.AllowTrailingWhite,
											   NumberFormat);
						}
					}

					throw EX;
				}
			}

			/// <summary>
			/// Ordinal search for sFind from StartPos: -1 for an empty source or a start past its
			/// end, StartPos for an empty search string, otherwise the index or -1.
			/// </summary>
			private static int InternalInStrBinary(int StartPos, string sSrc, string sFind)
			{
				int lLhsLen;

				if (sSrc != null)
				{
					lLhsLen = sSrc.Length;
				}
				else
				{
					lLhsLen = 0;
				}

				if ((StartPos > lLhsLen) || (lLhsLen == 0))
				{
					return -1;
				}
				if (sFind == null || sFind.Length == 0)
				{
					return StartPos;
				}

				return CultureInfo.InvariantCulture.CompareInfo.IndexOf(sSrc, sFind, StartPos, CompareOptions.Ordinal);
			}
		}

		/// <summary>
		/// Coerces objects and strings to bool for the boolean named styles in FormatNamed.
		/// </summary>
		internal class BooleanType
		{
			static bool DecimalToBoolean(IConvertible ValueInterface)
			{
				return Convert.ToBoolean(ValueInterface.ToDecimal(null));
			}

			/// <summary>
			/// Null gives false. Integer types count as true only when above zero, Single and
			/// Double when nonzero, decimal through Convert.ToBoolean; strings go through
			/// FromString. Other type codes throw InvalidCastException.
			/// </summary>
			public static bool FromObject(object Value)
			{
				if (Value == null)
				{
					return false;
				}
				IConvertible ValueInterface = null;
				try
				{
					ValueInterface = (IConvertible)Value;
				}
				catch (Exception)
				{
				}

				if (ValueInterface != null)
				{
					switch (ValueInterface.GetTypeCode())
					{
						case TypeCode.Boolean:
							if (Value is Boolean)
								return (Boolean)Value;
							return ValueInterface.ToBoolean(null);
						case TypeCode.Byte:
							if (Value is Byte)
								return ((Byte)Value) > 0;
							return ValueInterface.ToByte(null) > 0;
						case TypeCode.Int16:
							if (Value is Int16)
								return ((Int16)Value) > 0;
							return ValueInterface.ToInt16(null) > 0;
						case TypeCode.Int32:
							if (Value is Int32)
								return ((Int32)Value) > 0;
							return ValueInterface.ToInt32(null) > 0;
						case TypeCode.Int64:
							if (Value is Int64)
								return ((Int64)Value) > 0;
							return ValueInterface.ToInt64(null) > 0;
						case TypeCode.Single:
							if (Value is Single)
								return ((Single)Value) != 0;
							return ValueInterface.ToSingle(null) != 0;
						case TypeCode.Double:
							if (Value is Double)
								return ((Double)Value) != 0;
							return ValueInterface.ToDouble(null) != 0;
						case TypeCode.Decimal:
							return DecimalToBoolean(ValueInterface);
						case TypeCode.String:
							if (Value is String)
								return FromString((String)Value);
							return FromString(ValueInterface.ToString(null));
					}
				}

				throw new InvalidCastException(StringDecoder.GetString(24284) + Value.ToString() + StringDecoder.GetString(24233));
			}

			public static bool FromString(string Value)
			{
				return FromString(Value, null);
			}

			/// <summary>
			/// A null culture means the thread culture and a null value is treated as empty.
			/// Matching order: the Boolean false and true strings ignoring case, then hex/octal
			/// literals (true when positive), then any parsable number (true when nonzero).
			/// </summary>
			public static bool FromString(string Value, System.Globalization.CultureInfo culture)
			{
				long Result64 = 0;

				if (culture == null)
					culture = Thread.CurrentThread.CurrentCulture;

				if (Value == null)
				{
					Value = "";
				}

				try
				{
					if (String.Compare(Value, bool.FalseString, true, culture) == 0)
					{
						return false;
					}
					if (String.Compare(Value, bool.TrueString, true, culture) == 0)
					{
						return true;
					}

					if (StringType.IsHexOrOctValue(Value, ref Result64))
					{
						return Result64 > 0L;
					}
					return DoubleType.Parse(Value, culture) != 0;
				}
				catch (FormatException e)
				{
					// A FormatException from hex/octal parsing is wrapped in a general Exception;
					// errors from DoubleType.Parse arrive as other exception types and pass
					// through unwrapped.
					throw new Exception(StringDecoder.GetString(24226), e);
				}
			}
		}

		/// <summary>
		/// Coerces objects and strings to DateTime for the date named styles in FormatNamed.
		/// </summary>
		internal class DateType
		{
			/// <summary>
			/// DateTime values are returned as they are and strings are parsed; every other type,
			/// as well as null, ends at the final throw.
			/// </summary>
			public static DateTime FromObject(object Value, System.Globalization.CultureInfo culture)
			{
				if (Value != null)
				{
					IConvertible ValueInterface = null;
					try
					{
						ValueInterface = (IConvertible)Value;
					}
					catch (Exception)
					{
					}

					if (ValueInterface != null)
					{
						switch (ValueInterface.GetTypeCode())
						{
							case TypeCode.DateTime:
								return ValueInterface.ToDateTime(null);
							case TypeCode.String:
								// Parses with a null culture, so the thread's current culture
								// applies.
								return FromString(ValueInterface.ToString(null));
						}
					}
				}
				throw new InvalidCastException(StringDecoder.GetString(24243) + Value.ToString() + StringDecoder.GetString(24220));
			}

			public static DateTime FromString(string Value)
			{
				return FromString(Value, null);
			}

			public static DateTime FromString(string Value, System.Globalization.CultureInfo culture)
			{
				try
				{
					// NoCurrentDateDefault gives a time-only string the minimum date instead of
					// today's date, which FromDate then treats as time-only.
					return DateTime.Parse(Value, culture, DateTimeStyles.AllowInnerWhite | DateTimeStyles.AllowLeadingWhite | DateTimeStyles.AllowTrailingWhite | DateTimeStyles.NoCurrentDateDefault);
				}
				catch (Exception)
				{
					// The message includes only the first 32 characters of the input.
					throw new InvalidCastException(StringDecoder.GetString(24172) + Left(Value, 32) + StringDecoder.GetString(24183));
				}
			}

			/// <summary>
			/// Returns at most Length leading characters; Length 0 or a null string gives "", and a
			/// negative Length throws ArgumentException.
			/// </summary>
			public static string Left(string str, int Length)
			{
				if (Length < 0)
				{
					throw new ArgumentException(StringDecoder.GetString(24178), StringDecoder.GetString(24157));
				}
				if (Length == 0 || str == null)
				{
					return "";
				}
				else
				{
					if (Length >= str.Length)
					{
						return str;
					}
					return str.Substring(0, Length);
				}
			}
		}

		/// <summary>
		/// Converts null to an empty array, returns char arrays themselves without copying, splits
		/// strings into new arrays, and throws InvalidCastException for anything else.
		/// </summary>
		internal class CharArrayType
		{
			public static char[] FromObject(object Value)
			{
				if (Value == null)
				{
					return "".ToCharArray();
				}
				if (Value is char[] && ((char[])Value).Rank == 1)
				{
					return (char[])Value;
				}

				IConvertible ValueInterface = null;
				try
				{
					ValueInterface = (IConvertible)Value;
				}
				catch (Exception)
				{
				}

				if (ValueInterface != null)
				{
					if (ValueInterface.GetTypeCode() == TypeCode.String)
					{
						return ValueInterface.ToString(null).ToCharArray();
					}
				}
				throw new InvalidCastException(StringDecoder.GetString(22187) + Value.ToString() + StringDecoder.GetString(22146));
			}

			/// <summary>
			/// A null string gives an empty array instead of an exception.
			/// </summary>
			public static char[] FromString(string Value)
			{
				if (Value == null)
				{
					Value = "";
				}
				return Value.ToCharArray();
			}
		}

		#endregion
	}
}
