using System;
using System.Collections.Generic;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class DataValueConverter
	{
		/// <summary>
		/// An existing AggregateValue comes back unchanged; numbers, strings, booleans and dates
		/// get a new wrapper with a null second argument, and any other object, like null, gives
		/// null.
		/// </summary>
		public static GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.AggregateValue FromObject(object source)
		{
			if (source == null)
			{
				return null;
			}
			GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.AggregateValue existing;
			existing = source as GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.AggregateValue;
			// The cast to object makes this a plain reference test that skips any == operator
			// AggregateValue defines.
			if ((object)existing != null)
			{
				return existing;
			}
			var type = DoubleHelper.TypeOf(source);
			if (type == "number")
			{
				return new GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.AggregateValue(source, null );
			}
			if (type == "string")
			{
				return new GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.AggregateValue(source, null );
			}
			if (type == "boolean")
			{
				return new GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.AggregateValue(source, null );
			}
			// Dates are detected by ScriptOperators._isDate, not by TypeOf, and only after the
			// three TypeOf checks fail.
			if (ScriptOperators._isDate(source))
			{
				return new GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.AggregateValue(source, null );
			}
			return null;
		}
		public static object ToObject(GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.AggregateValue value)
		{
			if (value == null)
			{
				return null;
			}
			return value.Value;
		}
		/// <summary>
		/// Every key is copied with its unwrapped value, so a null AggregateValue entry becomes a
		/// null object; a null dictionary throws at the foreach.
		/// </summary>
		public static System.Collections.Generic.Dictionary<string, object> ToObjectDictionary(System.Collections.Generic.Dictionary<string, GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.AggregateValue> values)
		{
			System.Collections.Generic.Dictionary<string, object> result;
			result = new System.Collections.Generic.Dictionary<string, object>();
			foreach (System.Collections.Generic.KeyValuePair<string, GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.AggregateValue> pair in values)
			{
				result[pair.Key] = ToObject(pair.Value);
			}
			return result;
		}
		public static bool IsStringValue(GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.AggregateValue value)
		{
			return DoubleHelper.TypeOf(value) == "string";
		}
		public static bool IsDateTimeValue(GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.AggregateValue value)
		{
			if (value == null)
			{
				return false;
			}
			return value.Value is ScriptDate;
		}
		public static bool IsNumberValue(GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.AggregateValue value)
		{
			return DoubleHelper.TypeOf(value) == "number";
		}
		public static bool IsBooleanValue(GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.AggregateValue value)
		{
			return DoubleHelper.TypeOf(value) == "boolean";
		}
		/// <summary>
		/// A number is true only when it is non-zero and not NaN (0 and NaN give false, 2 gives
		/// true), any date-time is true, a string is true unless its toString is empty, and the
		/// type matched against the TextResources.DecodeText text returns Value cast to bool.
		/// </summary>
		public static bool ToBoolean(GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.AggregateValue value)
		{
			double number;
			string type;
			if (value == null)
			{
				return false;
			}
			type = value.Type;
			if (type == "number")
			{
				number = value.valueOf();
				// NaN != 0 holds, so NaN reaches this branch, and the isNaN test is what makes it
				// return false.
				if (number != 0)
				{
					return (DoubleHelper.isNaN(number) == false);
				}
				return false;
			}
			if (type == "date-time")
			{
				return true;
			}
			if (type == "string")
			{
				return value.toString() != "";
			}
			if (type == TextResources.DecodeText("", 63263))
			{
				return (bool)value.Value;
			}
			// Any type not matched above throws ChartTypeException carrying the value.
			throw new ChartTypeException((GrapeCity.DataVisualization.Chart.ErrorCode)ChartDataLoader.GetIntValue(27), value);
		}
		public static bool? ToNullableBoolean(GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.AggregateValue value)
		{
			if (value == null)
			{
				return null;
			}
			if (DoubleHelper.TypeOf(value) == "boolean")
			{
				// Only booleans convert; numbers and strings give null here, whereas ToBoolean
				// maps them by truthiness.
				return ((bool)value.Value);
			}
			return null;
		}
		/// <summary>
		/// Value is read before any null test, so the argument must be non-null; a non-ScriptDate
		/// Value throws.
		/// </summary>
		public static GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.ScriptDate ToDateTimeValue(GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.AggregateValue value)
		{
			if (value.Value is ScriptDate)
			{
				return (ScriptDate)value;
			}
			throw new ChartTypeException((GrapeCity.DataVisualization.Chart.ErrorCode)ChartDataLoader.GetIntValue(27), value);
		}
		public static GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.ScriptDate TryToDateTimeValue(GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.AggregateValue value)
		{
			if (value == null)
			{
				return null;
			}
			if (value.Value is ScriptDate)
			{
				return (ScriptDate)value;
			}
			return null;
		}
		/// <summary>
		/// Any non-number throws, including a string such as "3", since its type is "string".
		/// </summary>
		public static double ToDouble(GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.AggregateValue value)
		{
			if (DoubleHelper.TypeOf(value) == "number")
			{
				return (double)value;
			}
			throw new ChartTypeException((GrapeCity.DataVisualization.Chart.ErrorCode)ChartDataLoader.GetIntValue(27), value);
		}
		/// <summary>
		/// Returns null instead of throwing for null or non-number input.
		/// </summary>
		public static double? ToNullableDouble(GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.AggregateValue value)
		{
			if (value == null)
			{
				return null;
			}
			if (DoubleHelper.TypeOf(value) == "number")
			{
				return (double?)value;
			}
			return null;
		}
		/// <summary>
		/// Any non-string type throws ChartTypeException.
		/// </summary>
		public static string ToStringValue(GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.AggregateValue value)
		{
			if (DoubleHelper.TypeOf(value) == "string")
			{
				return (string)value;
			}
			throw new ChartTypeException((GrapeCity.DataVisualization.Chart.ErrorCode)ChartDataLoader.GetIntValue(27), value);
		}
		/// <summary>
		/// Returns null instead of throwing for null or non-string input.
		/// </summary>
		public static string TryToStringValue(GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.AggregateValue value)
		{
			if (value == null)
			{
				return null;
			}
			if (DoubleHelper.TypeOf(value) == "string")
			{
				return (string)value;
			}
			return null;
		}
		/// <summary>
		/// Delegates to the static AggregateValue.Equals, which DataValueEqualityComparer also
		/// relies on through this method.
		/// </summary>
		public static bool AreEqual(GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.AggregateValue first, GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.AggregateValue second)
		{
			return AggregateValue.Equals(first, second);
		}
	} // DataValueConverter
} // GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
