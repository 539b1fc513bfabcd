/*
 * Orders pairs of AggregateValue for sorting, returning a double whose sign gives the order. Two
 * nulls or two NaN numbers tie at 0; a null or NaN on the first side returns
 * ChartDataLoader.GetDoubleValue(26) and on the second side returns 1. Values of matching type
 * compare within their type: numbers by difference, strings by localeCompare, booleans by a fixed
 * rule and ScriptDates by the difference of valueOf. Any other pair logs a warning and goes
 * through fallback rules that end in GetSortValue. The shared _defaultDataValueTypeComparer
 * instance holds no state.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class DataValueComparer2: GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.IOrderComparer<GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.AggregateValue>
	{
		public static readonly GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.DataValueComparer2 _defaultDataValueTypeComparer = new GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.DataValueComparer2( );
		public double _compare(GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.AggregateValue first, GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.AggregateValue second)
		{
			bool firstIsNaN;
			bool secondIsNaN;
			// Two nulls must be caught first, or the single-null branches below would give them a
			// non-zero result.
			if (first == null)
			{
				if (second == null)
				{
					return 0;
				}
			}
			if (first == null)
			{
				return ChartDataLoader.GetDoubleValue(26);
			}
			if (second == null)
			{
				return 1;
			}
			// For example 5 and 3 give 2 while 3 and 5 give -2; NaN is tested before subtracting
			// because a NaN difference has no sign.
			if (DoubleHelper.TypeOf(first) == "number")
			{
				if (DoubleHelper.TypeOf(second) == "number")
				{
					firstIsNaN = DoubleHelper.isNaN((double)first);
					secondIsNaN = DoubleHelper.isNaN((double)second);
					if (firstIsNaN && secondIsNaN)
					{
						return 0;
					}
					if (firstIsNaN)
					{
						return ChartDataLoader.GetDoubleValue(26);
					}
					if (secondIsNaN)
					{
						return 1;
					}
					return ((double)first - (double)second);
				}
			}
			if (DoubleHelper.TypeOf(first) == "string")
			{
				if (DoubleHelper.TypeOf(second) == "string")
				{
					return StringExtensions.localeCompare((string)first, (string)second);
				}
			}
			if (DoubleHelper.TypeOf(first) == "boolean")
			{
				if (DoubleHelper.TypeOf(second) == "boolean")
				{
					// Equal booleans tie; true first gives 1, and false first with true second
					// gives the GetDoubleValue(26) result.
					if (first == second)
					{
						return 0;
					}
					if (first == true)
					{
						return 1;
					}
					return ChartDataLoader.GetDoubleValue(26);
				}
			}
			// Dates are recognised by their Value being a ScriptDate and compare by the difference
			// of their valueOf numbers.
			if (first.Value is GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.ScriptDate)
			{
				if (second.Value is GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.ScriptDate)
				{
					return ((first.valueOf() - second.valueOf()));
				}
			}
			// Reached when neither value is null and the pair matched none of the same-type cases
			// above; the warning is logged on each such call.
			EnumHelpers._ConsoleWarning("AmbiguousDataValueType");
			if (DoubleHelper.TypeOf(first) == "number")
			{
				if (DoubleHelper.isNaN(first))
				{
					return ChartDataLoader.GetDoubleValue(26);
				}
			}
			if (DoubleHelper.TypeOf(second) == "number")
			{
				if (DoubleHelper.isNaN(second))
				{
					return 1;
				}
			}
			// Differing types give the GetDoubleValue(26) result whichever side holds which type,
			// so swapping the arguments does not flip the sign here.
			if (DoubleHelper.TypeOf(first) != DoubleHelper.TypeOf(second))
			{
				return ChartDataLoader.GetDoubleValue(26);
			}
			// Same-type values outside the cases above are mapped to numbers by GetSortValue,
			// which throws for types it does not map.
			return (GetSortValue(first) - GetSortValue(second));
		}
		/// <summary>
		/// A date-time type casts to double, a null type gives 0, booleans give 1 or 0 and a
		/// ScriptDate gives valueOf; every other type throws ChartTypeException with the value.
		/// </summary>
		private double GetSortValue(GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.AggregateValue value)
		{
			if (DoubleHelper.TypeOf(value) == "date-time")
			{
				return ((double)value);
			}
			if (DoubleHelper.TypeOf(value) == "null")
			{
				return 0;
			}
			if (DoubleHelper.TypeOf(value) == "boolean")
			{
				return ((value == true) ? 1 : 0);
			}
			if (value.Value is GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.ScriptDate)
			{
				return value.valueOf();
			}
			throw new ChartTypeException((GrapeCity.DataVisualization.Chart.ErrorCode)ChartDataLoader.GetIntValue(6), value);
		}
	} // DataValueComparer2
} // GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
