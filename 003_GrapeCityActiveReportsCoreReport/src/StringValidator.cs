/*
 * Validates a single string. With nullAsEmpty a null becomes "", and with emptyAsNull an empty
 * string becomes null. Each conversion is reported as an error, and both options are on by
 * default.
 */
using System;
using ErrorCode = GrapeCity.DataVisualization.Chart.ErrorCode;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class StringValidator : ValidatorBase<string>
    {
        private bool nullAsEmpty;

        private bool emptyAsNull;

        public StringValidator(bool strictMode, bool nullAsEmpty = true, bool emptyAsNull = true) : base(strictMode)
        {
            this.nullAsEmpty = nullAsEmpty;
            this.emptyAsNull = emptyAsNull;
        }

        public override string validate(string value, string propertyName, object owner)
        {
            if (value == null && nullAsEmpty)
            {
                this.ReportErrors<string>(value, propertyName, owner, (ErrorCode)ChartDataLoader.GetIntValue(16), Array.Empty<object>());
                return "";
            }

            // This check runs on the original value, so with both options on, null gives "" and ""
            // gives null; the two cases do not chain.
            if (value == "" && emptyAsNull)
            {
                this.ReportErrors<string>(value, propertyName, owner, (ErrorCode)ChartDataLoader.GetIntValue(17), Array.Empty<object>());
                return null;
            }

            return value;
        }
    }
}
