/*
 * Answers script-style type questions and conversions for values that may be plain .NET objects,
 * AggregateValue wrappers or ScriptDate instances, and wraps .NET regular expressions with
 * script-like flags and match results. Most conversions and Compare first call GetValue to unwrap,
 * then branch on the runtime type, with separate rules for numbers, strings, booleans and
 * DateTime. PatternMatcher keeps lastIndex between test and exec calls when the g flag is set, so
 * repeated calls on one input step forward through its matches.
 */
using System;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class NumberConverter
	{
		internal static bool IsNumericType(Type a)
		{
			// Exact type match only, so char, enums and nullable types are not numeric here.
			return a == typeof(double) || a == typeof(int) || a == typeof(float) || a == typeof(decimal) || a == typeof(long) || a == typeof(short) || a == typeof(sbyte) || a == typeof(ulong) || a == typeof(uint) || a == typeof(ushort) || a == typeof(byte);
		}

		internal static bool IsNumericObject(object a)
		{
			if(a == null)
			{
				return false;
			}

			return IsNumericType(a.GetType());
		}

		internal static bool IsStringObject(object a)
		{
			if(a == null)
			{
				return false;
			}

			return a.GetType() == typeof(string);
		}

		internal static bool IsBooleanObject(object a)
		{
			if(a == null)
			{
				return false;
			}

			return a.GetType() == typeof(bool);
		}

		internal static bool IsDateTimeObject(object a)
		{
			if(a == null)
			{
				return false;
			}

			return a.GetType() == typeof(DateTime);
		}

		public static bool IsNumber(object a)
		{
			var v = a as AggregateValue;
			if(v != null)
			{
				// A wrapper is classified by its Type string, not by the runtime type of the value
				// it holds.
				return v.Type == TextResources.DecodeText("", 57875);
			}

			return IsNumericObject(a);
		}

		public static bool IsString(object a)
		{
			var v = a as AggregateValue;
			if(v != null)
			{
				return v.Type == TextResources.DecodeText("", 57535);
			}

			return IsStringObject(a);
		}

		public static bool IsBoolean(object a)
		{
			var v = a as AggregateValue;
			if(v != null)
			{
				return v.Type == TextResources.DecodeText("", 58872);
			}

			return IsBooleanObject(a);
		}

		public static bool IsDate(object a)
		{
			var v = a as AggregateValue;
			if(v != null)
			{
				return v.Type == TextResources.DecodeText("", 60748);
			}

			// A ScriptDate counts as a date even though it is not a DateTime.
			if(!(a is ScriptDate))
			{
				return IsDateTimeObject(a);
			}

			return true;
		}

		public static double ToDouble(object a)
		{
			// Conversion rules after unwrapping: null gives 0, true gives 1, "abc" gives NaN, a
			// DateTime gives its ScriptDate valueOf, and unknown types give NaN.
			object v = GetValue(a);
			if(v == null)
			{
				return 0;
			}
			if(IsNumericObject(v))
			{
				return Convert.ToDouble(v);
			}
			if(IsStringObject(v))
			{
				if(DoubleHelper.TryParse(Convert.ToString(v), out double a2))
				{
					return a2;
				}

				return double.NaN;
			}
			if(IsBooleanObject(v))
			{
				return Convert.ToBoolean(v) ? 1 : 0;
			}
			if(IsDateTimeObject(v))
			{
				return new ScriptDate(Convert.ToDateTime(v), (TimeZoneInfo)null).valueOf();
			}
			return double.NaN;
		}

		public static int ToInt32(object a)
		{
			// Convert.ToInt32 rounds to even, so 2.5 gives 2 and 3.5 gives 4, and a NaN from an
			// unparseable string makes it throw OverflowException.
			return Convert.ToInt32(ToDouble(a));
		}

		public static string ToString(object a)
		{
			if(a == null)
			{
				return "";
			}

			// Wrappers and ScriptDate use their own toString instead of being unwrapped through
			// GetValue.
			var jsValue = a as AggregateValue;
			if(jsValue != null)
			{
				return jsValue.toString();
			}

			var instance = a as ScriptDate;
			if(instance != null)
			{
				return ObjectExtensions.toString(instance);
			}

			// Booleans are lowercase, unlike Convert.ToString, which gives "True".
			if(a is bool)
			{
				var value = (bool)a;

				if(!value)
				{
					return "false";
				}

				return "true";
			}

			if(a is double)
			{
				// Only double is forced to invariant culture, so 1.5 is always "1.5"; float and
				// decimal fall through to Convert.ToString with the current culture.
				return ((double)a).ToString(System.Globalization.CultureInfo.InvariantCulture);
			}

			return Convert.ToString(a);
		}

		public static bool ToBoolean(object a)
		{
			object v = GetValue(a);
			if(v == null)
			{
				return false;
			}
			if(IsBooleanObject(v))
			{
				return Convert.ToBoolean(v);
			}
			// Both 0 and NaN are false and every other number is true, so -1 is true.
			if(IsNumericObject(v))
			{
				double h = Convert.ToDouble(v);
				if(h == 0.0)
				{
					return false;
				}

				return double.IsNaN(h) == false;
			}
			if(IsStringObject(v))
			{
				return string.IsNullOrEmpty(Convert.ToString(v)) == false;
			}

			// Any other non-null value, such as a DateTime, is true.
			return true;
		}

		public static ScriptDate ToDate(object a)
		{
			// A ScriptDate is returned as is; an AggregateValue holding one is unwrapped to a
			// local DateTime by GetValue and then wrapped again.
			if(a is ScriptDate)
			{
				return (ScriptDate)a;
			}
			object v = GetValue(a);
			if(IsDateTimeObject(v))
			{
				return new ScriptDate((DateTime)v, (TimeZoneInfo)null);
			}
			return null;
		}

		public static DateTime ToDateTime(object a)
		{
			// Convert.ToDateTime turns null into DateTime.MinValue and parses strings with the
			// current culture.
			return Convert.ToDateTime(GetValue(a));
		}

		public static int Compare(object a, object b)
		{
			a = GetValue(a);
			b = GetValue(b);
			// Reference equality, so two separately boxed equal numbers pass this check and are
			// ordered further down.
			if(a == b)
			{
				return 0;
			}
			bool flag = IsStringObject(a);
			bool flag2 = IsStringObject(b);
			if(flag && flag2)
			{
				return CharCodeConverter.Compare(ToString(a), ToString(b));
			}
			if(a == null && b == null)
			{
				return 0;
			}
			// A string against null returns a fixed code from ChartDataLoader rather than an
			// order.
			if((flag && b == null) || (a == null && flag2))
			{
				return ChartDataLoader.GetIntValue(7);
			}
			// Booleans become 1 or 0 and dates become numbers, so they can be ordered against
			// numbers; true against 0.5 is later compared as 1.0 against 0.5 and gives 1.
			if(IsBooleanObject(a))
			{
				a = Convert.ToBoolean(a) ? 1 : 0;
			}
			if(IsBooleanObject(b))
			{
				b = Convert.ToBoolean(b) ? 1 : 0;
			}
			if(IsDateTimeObject(a))
			{
				a = new ScriptDate(Convert.ToDateTime(a), (TimeZoneInfo)null).valueOf();
			}
			if(IsDateTimeObject(b))
			{
				b = new ScriptDate(Convert.ToDateTime(b), (TimeZoneInfo)null).valueOf();
			}
			Type type = (a != null) ? a.GetType() : null;
			Type type2 = (b != null) ? b.GetType() : null;
			// Values of the same type use their own CompareTo; the branch below is negated so the
			// result still reads from a's side.
			if(a is IComparable && (type == type2 || type.IsAssignableFrom(type2)))
			{
				return ((IComparable)a).CompareTo(b);
			}
			if(b is IComparable && (type2 == type || type2.IsAssignableFrom(type)))
			{
				return -((IComparable)b).CompareTo(a);
			}
			bool flag3 = IsNumericObject(a);
			bool flag4 = IsNumericObject(b);
			if(!flag3 && !flag4)
			{
				return object.Equals(a, b) ? 0 : ChartDataLoader.GetIntValue(7);
			}
			a = ((a != null) ? a : 0);
			b = ((b != null) ? b : 0);
			// Mixed numeric types such as int 3 and long 5 reach this branch and are compared as
			// doubles, giving -1.
			if(flag3 && flag4)
			{
				double num = Convert.ToDouble(a);
				double num2 = Convert.ToDouble(b);
				if(num != num2)
				{
					if(!(num > num2))
					{
						return -1;
					}
					return 1;
				}
				return 0;
			}
			// A number against a numeric-looking string parses the string; 5 against "10" compares
			// 5 with 10 and gives -1.
			if(flag3 && IsString(b) && DoubleHelper.TryParse(ToString(b), out double num3))
			{
				double num4 = Convert.ToDouble(a);
				if (num4 != num3)
				{
					if (!(num4 > num3))
					{
						return -1;
					}
					return 1;
				}
				return 0;
			}
			if(flag4 && IsString(a) && DoubleHelper.TryParse(ToString(a), out double num5))
			{
				double num6 = Convert.ToDouble(b);
				if(num5 != num6)
				{
					if(!(num5 > num6))
					{
						return -1;
					}
					return 1;
				}
				return 0;
			}
			// Anything still unordered, such as a number against "abc", gets the same fixed code.
			return ChartDataLoader.GetIntValue(7);
		}

		public static object GetValue(object a)
		{
			if(a == null)
			{
				return null;
			}

			// Unwraps one AggregateValue layer before the ScriptDate check, so a wrapped
			// ScriptDate ends up as a local DateTime.
			var jsValue = a as AggregateValue;
			if(jsValue != null)
			{
				a = jsValue.Value;
			}

			var instance = a as ScriptDate;
			if(instance != null)
			{
				a = instance.getLocalDateTime();
			}
			return a;
		}
	}

	/// <summary>
	/// The i and m flags become RegexOptions; g is only recorded and changes how test and exec move
	/// lastIndex.
	/// </summary>
	internal class PatternMatcher : System.Text.RegularExpressions.Regex // jsRegExp
	{
 		/// <summary>
 		/// Flags may repeat, as in "gg", but any letter other than g, i or m throws
 		/// ArgumentException.
 		/// </summary>
 		public PatternMatcher(string a, string b = "")
			: base(a, ((b.Contains("i") ? System.Text.RegularExpressions.RegexOptions.IgnoreCase: System.Text.RegularExpressions.RegexOptions.None) | (b.Contains("m") ? System.Text.RegularExpressions.RegexOptions.Multiline: System.Text.RegularExpressions.RegexOptions.None)))
		{
			flags = b;
			string text = b;
			int i = 0;
			lastIndex = 0;
			for(; i < text.Length; i++)
			{
				char c = text[i];
				switch(c)
				{
				case 'g':
					@global = true;
					break;
				case 'i':
					ignoreCase = true;
					break;
				case 'm':
					multiline = true;
					break;
				default:
					throw new ArgumentException(string.Format("Unknown regular expression flag '{0}' in", c));
				}
			}
		}

		private string flagsValue;

		public string flags
		{
			get
			{
				return flagsValue;
			}
			private set
			{
				flagsValue = value;
			}
		}

		private bool ignoreCaseValue;

		public bool ignoreCase
		{
			get
			{
				return ignoreCaseValue;
			}
			private set
			{
				ignoreCaseValue = value;
			}
		}

		private bool multilineValue;

		public bool multiline
		{
			get
			{
				return multilineValue;
			}
			private set
			{
				multilineValue = value;
			}
		}

		private bool globalValue;

		public bool @global
		{
			get
			{
				return globalValue;
			}
			private set
			{
				globalValue = value;
			}
		}

		/// <summary>
		/// Returns the pattern string that the base Regex constructor stored.
		/// </summary>
		public string source
		{
			get
			{
				return pattern;
			}
		}

		private int lastIndexValue;

		/// <summary>
		/// Only test and exec change this, and only in global mode or when the input is empty or
		/// too short.
		/// </summary>
		public int lastIndex
		{
			get
			{
				return lastIndexValue;
			}
			private set
			{
				lastIndexValue = value;
			}
		}

		public bool test(string a)
		{
			// Empty input or a lastIndex past the end resets the position to 0 and fails.
			if(string.IsNullOrEmpty(a) || lastIndex > a.Length)
			{
				lastIndex = 0;
				return false;
			}
			int num = lastIndex;
			// The search runs on the text after lastIndex, so an anchor such as ^ matches there,
			// and match positions must have num added back.
			string input = (num > 0) ? a.Substring(num) : a;
			System.Text.RegularExpressions.Match match = this.Match(input);
			if(@global)
			{
				// With lastIndex 3, input "abcabc" and pattern "b", the match is at 1 in "abc", so
				// lastIndex becomes 3+1+1=5; a failed search resets it to 0.
				lastIndex = (match.Success ? (num + match.Index + match.Length) : 0);
			}
			return match.Success;
		}

		public PatternMatch exec(string a)
		{
			if(string.IsNullOrEmpty(a) || lastIndex > a.Length)
			{
				lastIndex = 0;
				return null;
			}
			int num = lastIndex;
			string input = (num > 0) ? a.Substring(num) : a;
			System.Text.RegularExpressions.Match match = this.Match(input);
			if(@global)
			{
				lastIndex = (match.Success ? (num + match.Index + match.Length) : 0);
			}
			if(match.Success)
			{
				PatternMatch r = new PatternMatch();
				// Group 0 is the whole match, and groups that did not take part add null so list
				// positions match group numbers.
				foreach(System.Text.RegularExpressions.Group item in match.Groups)
				{
					if(item.Success)
					{
						r.Add(item.Value);
					}
					else
					{
						r.Add(null);
					}
				}
				r.input = a;
				// Stored as a position in the full input, not in the substring that was searched.
				r.index = (@global ? (num + match.Index) : match.Index);
				return r;
			}
			return null;
		}
	}

	/// <summary>
	/// A list of group values with the match position and the searched input attached.
	/// </summary>
	internal class PatternMatch : System.Collections.Generic.List<string>
	{
		private double indexValue;

		public double index
		{
			get
			{
				return indexValue;
			}
			set
			{
				indexValue = value;
			}
		}

		private string inputValue;

		public string input
		{
			get
			{
				return inputValue;
			}
			set
			{
				inputValue = value;
			}
		}
	}

	internal sealed partial class CharCodeConverter // jsString
	{
		public static string fromCharCode(params int[] a)
		{
			string b = "";
			int[] c = a;
			for(int d = 0; d < c.Length; d++)
			{
				int num3 = c[d];
				// Values in the range from ChartDataLoader are cast straight to char; other values
				// go through ConvertFromUtf32, which throws for surrogate or out-of-range values.
				if(ChartDataLoader.GetIntValue(11) <= num3 && num3 <= ChartDataLoader.GetIntValue(12))
				{
					char c2 = (char)num3;
					b += c2.ToString();
				}
				else
				{
					b += char.ConvertFromUtf32(num3);
				}
			}
			return b;
		}

		public static string fromCodePoint(int a)
		{
			// Values above 0xFFFF come back as a two-char surrogate pair.
			return char.ConvertFromUtf32(a);
		}

		internal static int Compare(string a, string b)
		{
			// Uses the current culture, so string ordering can change with the thread's culture.
			return string.Compare(a, b, System.Globalization.CultureInfo.CurrentCulture, (System.Globalization.CompareOptions)ChartDataLoader.GetIntValue(13));
		}
	}
}
