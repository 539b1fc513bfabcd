/*
 * Validates a list of doubles. It first applies an optional exact length, then checks each item
 * for NaN, a minimum and a maximum. Each problem is reported through ReportErrors. An offending
 * item is replaced by the configured default, or the whole result becomes null when no default is
 * set.
 */
using System;
using System.Collections.Generic;
using ErrorCode = GrapeCity.DataVisualization.Chart.ErrorCode;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class DoubleListValidator : ValidatorBase<List<double>>
    {
        private readonly int? length;

        private readonly double? minimum;

        private readonly double? maximum;

        private readonly bool allowEmpty;

        private readonly double? defaultValue;

        public DoubleListValidator(bool strictMode, int? length = null, double? minimum = null, double? maximum = null, bool allowEmpty = false, double? defaultValue = null) : base(strictMode)
        {
            this.length = length;
            this.minimum = minimum;
            this.maximum = maximum;
            this.allowEmpty = allowEmpty;
            this.defaultValue = defaultValue;
        }

        public override List<double> validate(List<double> value, string propertyName, object owner)
        {
            if (value == null) return null;
            // An empty list passes unchecked only when allowEmpty is set. Otherwise, with a length
            // set, an empty list counts as too short and returns null.
            if (value.Count == 0 && allowEmpty) return value;

            // A list that is too long is reported and cut to its first length items; a list that
            // is too short is reported and rejected.
            if (length.HasValue)
            {
                if (value.Count > length.Value)
                {
                    this.ReportErrors<List<double>>(value, propertyName, owner, (ErrorCode)ChartDataLoader.GetIntValue(17), Array.Empty<object>());
                    value = ArrayExtensions.slice<double>(value, 0, length.Value);
                }
                else if (value.Count < length.Value)
                {
                    this.ReportErrors<List<double>>(value, propertyName, owner, (ErrorCode)ChartDataLoader.GetIntValue(17), Array.Empty<object>());
                    return null;
                }
            }

            // The checks run in order: NaN, then minimum, then maximum. A value replaced by one
            // check is tested again by the checks after it.
            double? replacement = defaultValue;
            for (int index = 0; index < value.Count; index++)
            {
                if (DoubleHelper.isNaN(ArrayExtensions.Get<double>(value, index)))
                {
                    this.ReportErrors<List<double>>(value, propertyName, owner, (ErrorCode)ChartDataLoader.GetIntValue(17), Array.Empty<object>());
                    if (replacement.HasValue)
                    {
                        ArrayExtensions.Set<double>(value, index, replacement.Value);
                    }
                    else
                    {
                        return null;
                    }
                }

                // Example: minimum 0, maximum 10 and default 5 turn [3, -1, 12] into [3, 5, 5],
                // with two errors reported. Without a default, the -1 makes the result null.
                if (minimum.HasValue && ArrayExtensions.Get<double>(value, index) < minimum.Value)
                {
                    this.ReportErrors<List<double>>(value, propertyName, owner, (ErrorCode)ChartDataLoader.GetIntValue(17), Array.Empty<object>());
                    if (replacement.HasValue)
                    {
                        ArrayExtensions.Set<double>(value, index, replacement.Value);
                    }
                    else
                    {
                        return null;
                    }
                }

                if (maximum.HasValue && ArrayExtensions.Get<double>(value, index) > maximum.Value)
                {
                    this.ReportErrors<List<double>>(value, propertyName, owner, (ErrorCode)ChartDataLoader.GetIntValue(17), Array.Empty<object>());
                    if (replacement.HasValue)
                    {
                        ArrayExtensions.Set<double>(value, index, replacement.Value);
                    }
                    else
                    {
                        return null;
                    }
                }
            }

            return value;
        }
    }
}
