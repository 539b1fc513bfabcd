/*
 * Provides NaN checks, text-to-number parsing and type-name lookups for double, nullable double,
 * AggregateValue and boxed values. The object overloads unwrap an AggregateValue first and then
 * dispatch on the runtime type. Boolean answers and fallback numbers are read from ChartDataLoader
 * entries and type names from TextResources, so their concrete values live outside these methods.
 * parseFloat(string) trims the text and hands it to TryParse, while ToNumber sends strings to
 * NumberParser.parseFloat instead.
 */
using System;
using System.Globalization;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal static class DoubleHelper
    {
        public const double NaN = double.NaN;
        public const double Infinity = double.PositiveInfinity;

        public static bool isNaN(double value)
        {
            return double.IsNaN(value);
        }

        /// <summary>
        /// A null nullable has no number to test, so the answer comes from loader entry 0 rather
        /// than from double.IsNaN.
        /// </summary>
        public static bool isNaN(double? value)
        {
            if (!value.HasValue)
            {
                return ChartDataLoader.GetIntValue(0) != 0;
            }
            return double.IsNaN(value.Value);
        }

        public static bool isNaN(AggregateValue value)
        {
            if (ReferenceEquals(value, null))
            {
                return ChartDataLoader.GetIntValue(0) != 0;
            }
            // An aggregate whose Type equals this resource string gets the entry-1 answer without
            // its value being converted at all.
            if (value.Type == TextResources.DecodeText("", 60235))
            {
                return ChartDataLoader.GetIntValue(1) != 0;
            }
            // Relies on AggregateValue's explicit conversion to double.
            return double.IsNaN((double)value);
        }

        public static bool isNaN(object value)
        {
            if (value == null)
            {
                return ChartDataLoader.GetIntValue(0) != 0;
            }
            AggregateValue aggregate = value as AggregateValue;
            if (!ReferenceEquals(aggregate, null))
            {
                return isNaN(aggregate);
            }
            // Only a boxed double is tested; a boxed float, int or string falls through to the
            // entry-0 answer below.
            if (value is double)
            {
                double number = (double)value;
                return double.IsNaN(number);
            }
            return ChartDataLoader.GetIntValue(0) != 0;
        }

        public static bool isFinite(double value)
        {
            return NumberParser.isFinite(value);
        }

        public static double parseInt(string text, int radix = 10)
        {
            return NumberParser.parseInt(text, radix);
        }

        public static double parseFloat(double value)
        {
            return value;
        }

        /// <summary>
        /// Cuts any non-digit tail after the last digit and then parses the rest; the fallback from
        /// entry 2 is returned when parsing fails.
        /// </summary>
        public static double parseFloat(string text)
        {
            bool trimTrailing;
            if (string.IsNullOrEmpty(text))
            {
                trimTrailing = ChartDataLoader.GetIntValue(0) != 0;
            }
            else
            {
                // The flag is set when the last character's digit test, as 1 or 0, equals loader
                // entry 0.
                trimTrailing = (char.IsDigit(text[text.Length - ChartDataLoader.GetIntValue(1)]) ? 1 : 0) == ChartDataLoader.GetIntValue(0);
            }
            if (trimTrailing)
            {
                // Walks backward from the end, and on the first digit keeps the prefix up to and
                // including it.
                for (int index = text.Length - ChartDataLoader.GetIntValue(1); index >= ChartDataLoader.GetIntValue(0); index -= ChartDataLoader.GetIntValue(1))
                {
                    if (char.IsDigit(text[index]))
                    {
                        text = text.Substring(ChartDataLoader.GetIntValue(0), index + ChartDataLoader.GetIntValue(1));
                        break;
                    }
                }
            }
            double result;
            if (TryParse(text, out result))
            {
                return result;
            }
            return ChartDataLoader.GetDoubleValue(2);
        }

        /// <summary>
        /// result is reset to entry 0 first, so a failed parse leaves that value rather than the
        /// caller's.
        /// </summary>
        public static bool TryParse(string text, out double result)
        {
            result = ChartDataLoader.GetDoubleValue(0);
            double invariantValue;
            // Invariant culture is tried first so "1.5" is read the same on every machine; trying
            // the current culture first could, for example under German settings, read it as 15
            // because the period is a group separator there.
            if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out invariantValue))
            {
                result = invariantValue;
                return ChartDataLoader.GetIntValue(1) != 0;
            }
            double localValue;
            // Second chance with the current culture and default styles, for example "1,5" fails
            // the invariant Float style but parses as 1.5 under German settings.
            if (double.TryParse(text, out localValue))
            {
                result = localValue;
                return ChartDataLoader.GetIntValue(1) != 0;
            }
            return ChartDataLoader.GetIntValue(0) != 0;
        }

        public static double ToNumber(object value)
        {
            if (value == null)
            {
                return ChartDataLoader.GetDoubleValue(0);
            }
            AggregateValue aggregate = value as AggregateValue;
            if (!ReferenceEquals(aggregate, null))
            {
                // An aggregate is replaced by its inner Value, which then goes through the same
                // string and conversion checks.
                value = aggregate.Value;
            }
            string text = value as string;
            if (text != null)
            {
                return NumberParser.parseFloat(text);
            }
            try
            {
                return Convert.ToDouble(value);
            }
            catch
            {
                return ChartDataLoader.GetDoubleValue(2);
            }
        }

        /// <summary>
        /// Falls back to a fixed resource name when the aggregate is null or has no Type.
        /// </summary>
        public static string TypeOf(AggregateValue value)
        {
            string type = !ReferenceEquals(value, null) ? value.Type : null;
            if (type != null)
            {
                return type;
            }
            return TextResources.DecodeText("", 61812);
        }

        public static string TypeOf(double? value)
        {
            if (value.HasValue)
            {
                return TextResources.DecodeText("", 59513);
            }
            return TextResources.DecodeText("", 61863);
        }

        public static string TypeOf(double value)
        {
            return TextResources.DecodeText("", 62675);
        }

        /// <summary>
        /// Checks run in order and the first match wins: null, aggregate, number, string, boolean,
        /// then the fallback name.
        /// </summary>
        public static string TypeOf(object value)
        {
            if (value == null)
            {
                return TextResources.DecodeText("", 57371);
            }
            AggregateValue aggregate = value as AggregateValue;
            if (!ReferenceEquals(aggregate, null))
            {
                if (aggregate.Type != null)
                {
                    return aggregate.Type;
                }
                return TextResources.DecodeText("", 57371);
            }
            if (NumberConverter.IsNumber(value))
            {
                return TextResources.DecodeText("", 61576);
            }
            if (NumberConverter.IsString(value))
            {
                return TextResources.DecodeText("", 63227);
            }
            if (NumberConverter.IsBoolean(value))
            {
                return TextResources.DecodeText("", 61124);
            }
            return TextResources.DecodeText("", 57371);
        }
    }
}
