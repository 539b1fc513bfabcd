/*
 * Normalizes a list of strings in a fixed order. Null items are removed first, then an empty list
 * can become null or a null list empty. The result is then checked against an optional exact
 * length, and empty strings are removed last, each one reported as an error.
 */
using System;
using System.Collections.Generic;
using ErrorCode = GrapeCity.DataVisualization.Chart.ErrorCode;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class StringListValidator : ValidatorBase<List<string>>
    {
        private readonly bool emptyAsNull;

        private readonly bool nullAsEmpty;

        private readonly bool removeNulls;

        private readonly bool removeEmptyStrings;

        private readonly double? length;

        public StringListValidator(bool strictMode, bool emptyAsNull = false, bool nullAsEmpty = false, bool removeNulls = true, bool removeEmptyStrings = true, double? length = null) : base(strictMode)
        {
            this.emptyAsNull = emptyAsNull;
            this.nullAsEmpty = nullAsEmpty;
            this.removeNulls = removeNulls;
            this.removeEmptyStrings = removeEmptyStrings;
            this.length = length;
        }

        public override List<string> validate(List<string> value, string propertyName, object owner)
        {
            List<string> values = value;
            if (removeNulls && values != null && values.Count > 0)
            {
                values = ArrayExtensions.filter<string>(values, item => item != null);
            }

            // The two options are exclusive (else-if), and emptyAsNull wins when both apply. The
            // test runs before empty strings are removed, so a list holding only "" ends up as an
            // empty list, not null.
            if (emptyAsNull && values != null && values.Count == 0)
            {
                values = null;
            }
            else if (nullAsEmpty && values == null)
            {
                values = new List<string>();
            }

            // Length is checked after nulls are removed but before empty strings are. For example,
            // [null, "a", ""] with length 2 passes as ["a", ""] and is returned as ["a"].
            if (length.HasValue && values != null && values.Count != length.Value)
            {
                this.ReportErrors<List<string>>(values, propertyName, owner, (ErrorCode)ChartDataLoader.GetIntValue(17), Array.Empty<object>());
                return null;
            }

            if (removeEmptyStrings && values != null && values.Count > 0)
            {
                // The loop walks backwards so that removing an item does not shift the indices
                // still to be visited.
                for (int index = values.Count - 1; index >= 0; index--)
                {
                    if (ArrayExtensions.Get<string>(values, index) == "")
                    {
                        this.ReportErrors<string>(ArrayExtensions.Get<string>(values, index), propertyName, owner, (ErrorCode)ChartDataLoader.GetIntValue(17), Array.Empty<object>());
                        ArrayExtensions.splice<string>(values, new int?(index), new int?(1), Array.Empty<string>());
                    }
                }
            }

            return values;
        }
    }
}
