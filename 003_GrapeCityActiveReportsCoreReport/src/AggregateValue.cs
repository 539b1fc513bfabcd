/*
 * Wraps a chart value with script-like rules: implicit conversions from numbers, nullable values,
 * text and dates create it (null stays null), explicit ones read it back as number, text or date,
 * and comparisons order two texts by characters and anything else by numbers.
 */
using System;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    // A data value of a chart (number, text, boolean or date) with the name of its kind.
    internal class AggregateValue
    {
        public AggregateValue(object value, string type)
        {
            Value = value;
            // With no kind given, the kind is derived from the value itself.
            Type = type ?? DoubleHelper.TypeOf(value);
        }

        public object Value { get; }

        public string Type { get; }

        /// <summary>
        /// Only the wrapped values are compared, through object.Equals, so Type is ignored and the
        /// number 1 and the text "1" are unequal.
        /// </summary>
        public override bool Equals(object obj) => obj is AggregateValue other && Equals(Value, other.Value);

        public override int GetHashCode() => Value?.GetHashCode() ?? 0;

        public override string ToString() => Convert.ToString(Value);

        /// <summary>The value as a number; a date gives its time value.</summary>
        public double valueOf() => Value is ScriptDate date ? date.valueOf() : (double)this;

        public static implicit operator AggregateValue(double value) => new AggregateValue(value, null);

        public static implicit operator AggregateValue(double? value) => value.HasValue ? new AggregateValue(value.Value, null) : null;

        public static implicit operator AggregateValue(string value) => value == null ? null : new AggregateValue(value, null);

        public static implicit operator AggregateValue(bool? value) => value.HasValue ? new AggregateValue(value.Value, null) : null;

        public static implicit operator AggregateValue(DateTime? value) => value.HasValue ? new AggregateValue(value.Value, null) : null;

        public static implicit operator AggregateValue(ScriptDate value) => value == null ? null : new AggregateValue(value, null);

        public static explicit operator double(AggregateValue value) => DoubleHelper.ToNumber(value?.Value);

        public static explicit operator double?(AggregateValue value) => value?.Value == null ? (double?)null : DoubleHelper.ToNumber(value.Value);

        public static explicit operator string(AggregateValue value) => value?.Value == null ? null : value.Value as string ?? Convert.ToString(value.Value);

        public static explicit operator ScriptDate(AggregateValue value) => value?.Value as ScriptDate;

        /// <summary>
        /// Joins both sides as text; a null side adds nothing, so "A" + null gives "A".
        /// </summary>
        public static string operator +(AggregateValue left, AggregateValue right) => Convert.ToString(left?.Value) + Convert.ToString(right?.Value);

        /// <summary>
        /// True only for a boolean value equal to right; a null or non-boolean value is == neither
        /// true nor false.
        /// </summary>
        public static bool operator ==(AggregateValue left, bool right) => left?.Value is bool value && value == right;

        public static bool operator !=(AggregateValue left, bool right) => !(left == right);

        /// <summary>
        /// Texts compare by their characters, other values by their numbers.
        /// </summary>
        public static bool operator <(AggregateValue left, AggregateValue right) => Compare(left, right) < 0;

        public static bool operator >(AggregateValue left, AggregateValue right) => Compare(left, right) > 0;

        private static double Compare(AggregateValue left, AggregateValue right)
        {
            // Only when both sides are texts; a text against a number is compared by numbers.
            if (left?.Value is string leftText && right?.Value is string rightText)
                return string.CompareOrdinal(leftText, rightText);
            // A missing side gives NaN, which is reported as 0, so 5 < null and 5 > null are both
            // false.
            double difference = (left?.valueOf() ?? double.NaN) - (right?.valueOf() ?? double.NaN);
            return double.IsNaN(difference) ? 0 : difference;
        }
    }
}
