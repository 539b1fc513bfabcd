/*
 * Implements script-style operators over untyped values and uses NumberConverter for each type
 * test and conversion. The _to* methods are checked conversions that throw ChartTypeException:
 * ValueInfoIsUndefined for null, and otherwise a code for the type that carries the value. The
 * _toEnumValueOrNull overloads map a name or a number to a defined member's int value or to null.
 * Ordering comparisons and arithmetic convert both operands to double, except when Add gets a
 * string.
 */
using GrapeCity.DataVisualization.Chart;
using System;
using System.Reflection;
using System.Text.Json;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class ScriptOperators
    {
        public static bool _isBoolean(object a)
        {
            return NumberConverter.IsBoolean(a);
        }
        public static bool _isDate(object a)
        {
            return NumberConverter.IsDate(a);
        }
        public static bool _isNumber(object a)
        {
            return NumberConverter.IsNumber(a);
        }
        public static bool _isString(object a)
        {
            return NumberConverter.IsString(a);
        }
        public static double _toNumber(object a)
        {
            if (a == null)
            {
                throw new ChartTypeException(ErrorCode.ValueInfoIsUndefined);
            }
            if (!_isNumber(a))
            {
                throw new ChartTypeException(ErrorCode.ValueTypeIsInvalid, a);
            }
            return NumberConverter.ToDouble(a);
        }

        public static string _toString(object a)
        {
            if (a == null)
            {
                throw new ChartTypeException(ErrorCode.ValueInfoIsUndefined);
            }
            if (!_isString(a))
            {
                throw new ChartTypeException(ErrorCode.ValueIsNotString, a);
            }
            return NumberConverter.ToString(a);
        }

        public static ScriptDate _toDate(object a)
        {
            if (a == null)
            {
                throw new ChartTypeException(ErrorCode.ValueInfoIsUndefined);
            }
            if (!_isDate(a))
            {
                throw new ChartTypeException(ErrorCode.ValueIsNotDate, a);
            }
            return NumberConverter.ToDate(a);
        }

        /// <summary>
        /// A string is accepted only if it names a member exactly, and a number only if GetInt32
        /// reads it and it equals a defined value. Other kinds, unknown names and undefined numbers
        /// give null, while a fractional number makes GetInt32 throw FormatException.
        /// </summary>
        public static int? _toEnumValueOrNull(JsonElement a, Type b)
        {
            if (a.ValueKind == JsonValueKind.String)
            {
                var c = a.GetString();
                if (Enum.IsDefined(b, c))
                {
                    return (int)Enum.Parse(b, c);
                }
            }
            if (a.ValueKind == JsonValueKind.Number)
            {
                var d = a.GetInt32();
                if (Enum.IsDefined(b, d))
                {
                    return d;
                }
            }
            return null;
        }

        public static int? _toEnumValueOrNull(string a, Type b)
        {
            var c = a;
            if (Enum.IsDefined(b, c))
            {
                return (int)Enum.Parse(b, c);
            }
            return null;
        }

        /// <summary>
        /// Convert.ToInt32 rounds to the nearest integer with ties to even, so 2.5 checks 2 and 3.5
        /// checks 4; NaN or a value beyond Int32 throws OverflowException.
        /// </summary>
        public static int? _toEnumValueOrNull(double a, Type b)
        {
            var c = Convert.ToInt32(a);
            if (Enum.IsDefined(b, c))
            {
                return c;
            }
            return null;
        }

        public static int? _toEnumValueOrNull(object a, Type b)
        {
            return null;
        }

        /// <summary>
        /// Converts b only when a converts to true; Or below converts both operands every time.
        /// </summary>
        public static bool And(object a, object b)
        {
            if (!NumberConverter.ToBoolean(a))
            {
                return false;
            }
            return NumberConverter.ToBoolean(b);
        }

        public static bool Or(object a, object b)
        {
            var cca = NumberConverter.ToBoolean(a);
            var ccb = NumberConverter.ToBoolean(b);
            return cca || ccb;
        }

        /// <summary>
        /// Equality is decided by NumberConverter.Compare returning 0, not by the double conversion
        /// that the ordering operators use.
        /// </summary>
        public static bool _equal(object a, object b)
        {
            return NumberConverter.Compare(a, b) == 0;
        }

        public static bool _notEqual(object a, object b)
        {
            return (_equal(a, b) ? 1 : 0) == 0;
        }

        public static bool _greaterThan(object a, object b)
        {
            return NumberConverter.ToDouble(a) > NumberConverter.ToDouble(b);
        }

        public static bool _greaterThanOrEqual(object a, object b)
        {
            // The double negation reduces to a >= b, so a NaN on either side gives false.
            return (!(NumberConverter.ToDouble(a) >= NumberConverter.ToDouble(b)) ? 1 : 0) == 0;
        }

        public static bool _lessThan(object a, object b)
        {
            return NumberConverter.ToDouble(a) < NumberConverter.ToDouble(b);
        }

        public static bool _lessThanOrEqual(object a, object b)
        {
            // Reduces to a <= b after the double negation; a NaN operand gives false.
            return (!(NumberConverter.ToDouble(a) <= NumberConverter.ToDouble(b)) ? 1 : 0) == 0;
        }

        /// <summary>
        /// If either operand is a string, both are converted with NumberConverter.ToString and
        /// joined; otherwise the result is a double sum, so the result type depends on the
        /// operands.
        /// </summary>
        public static object Add(object a, object b)
        {
            if (NumberConverter.IsString(a) || NumberConverter.IsString(b))
            {
                return NumberConverter.ToString(a) + NumberConverter.ToString(b);
            }
            return NumberConverter.ToDouble(a) + NumberConverter.ToDouble(b);
        }

        public static double _subtract(object a, object b)
        {
            return NumberConverter.ToDouble(a) - NumberConverter.ToDouble(b);
        }

        public static double _multiply(object a, object b)
        {
            return NumberConverter.ToDouble(a) * NumberConverter.ToDouble(b);
        }

        /// <summary>
        /// Uses IEEE double division, so a zero divisor gives an infinity or NaN rather than an
        /// exception.
        /// </summary>
        public static double _divide(object a, object b)
        {
            return NumberConverter.ToDouble(a) / NumberConverter.ToDouble(b);
        }

        /// <summary>
        /// The remainder takes the dividend's sign, so operands that convert to -7 and 3 give -1,
        /// and 7 and -3 give 1.
        /// </summary>
        public static double _modulo(object a, object b)
        {
            return NumberConverter.ToDouble(a) % NumberConverter.ToDouble(b);
        }

        public static bool Not(object a)
        {
            return (NumberConverter.ToBoolean(a) ? 1 : 0) == 0;
        }

        public static double _negative(object a)
        {
            return -NumberConverter.ToDouble(a);
        }

        public static double _positive(object a)
        {
            return NumberConverter.ToDouble(a);
        }
    }

}
