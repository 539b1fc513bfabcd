/*
 * Checks a string made of a number and an optional unit suffix. A value from a fixed keyword list
 * passes unchanged. Otherwise a recognized suffix is stripped and the remaining text must match a
 * pattern. Valid input is returned exactly as given, while invalid input is reported through
 * ReportErrors and replaced with null. Null input passes through as null without an error.
 */
using System;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class CssUnitValidator : ValidatorBase<string>
    {
        public CssUnitValidator(bool strictMode = true) : base(strictMode)
        {
        }
        public override string validate(string value, string propertyName, object owner)
        {
            if (value == null)
            {
                return null;
            }
            // Keyword values are accepted without any numeric check.
            if (value == TextResources.DecodeText("", 59449)
                || value == TextResources.DecodeText("", 63619)
                || value == TextResources.DecodeText("", 58412)
                || value == TextResources.DecodeText("", 63720)
                || value == TextResources.DecodeText("", 59690)
                || value == TextResources.DecodeText("", 58258)
                || value == TextResources.DecodeText("", 61266))
            {
                return value;
            }
            string number = value;
            int length = value.Length;
            // Three suffix candidates of different lengths are cut from the end of the string.
            // Each one is empty unless the string is strictly longer than that length, so a string
            // that is only a unit is never stripped and must match the pattern whole.
            string longUnit = length > ChartDataLoader.GetIntValue(14) ? StringExtensions.substring(value, (double)(length - ChartDataLoader.GetIntValue(14))) : "";
            string unit = length > ChartDataLoader.GetIntValue(3) ? StringExtensions.substring(value, (double)(length - ChartDataLoader.GetIntValue(3))) : "";
            string shortUnit = length > ChartDataLoader.GetIntValue(1) ? StringExtensions.substring(value, (double)(length - ChartDataLoader.GetIntValue(1))) : "";
            // The suffix groups are tried in this order and only the first match is stripped; with
            // no match the whole string is tested as the number.
            if (longUnit == TextResources.DecodeText("", 57855))
            {
                number = StringExtensions.substring(value, ChartDataLoader.GetDoubleValue(0), (double)(length - ChartDataLoader.GetIntValue(14)));
            }
            else if (unit == TextResources.DecodeText("", 58914)
                || unit == TextResources.DecodeText("", 58551)
                || unit == TextResources.DecodeText("", 63155)
                || unit == TextResources.DecodeText("", 60477)
                || unit == TextResources.DecodeText("", 61783)
                || unit == TextResources.DecodeText("", 60207)
                || unit == TextResources.DecodeText("", 61887)
                || unit == TextResources.DecodeText("", 63307)
                || unit == TextResources.DecodeText("", 62803))
            {
                number = StringExtensions.substring(value, ChartDataLoader.GetDoubleValue(0), (double)(length - ChartDataLoader.GetIntValue(3)));
            }
            else if (shortUnit == TextResources.DecodeText("", 62846)
                || shortUnit == TextResources.DecodeText("", 58981))
            {
                number = StringExtensions.substring(value, ChartDataLoader.GetDoubleValue(0), (double)(length - ChartDataLoader.GetIntValue(1)));
            }
            // Only the stripped text is tested, but the original value, unit included, is what
            // gets returned.
            if (new PatternMatcher(TextResources.DecodeText("", 58479), "").test(number))
            {
                return value;
            }
            // The report carries the original text, and the property then becomes null.
            this.ReportErrors<string>(value, propertyName, owner, (ErrorCode)ChartDataLoader.GetIntValue(17), Array.Empty<object>());
            return null;
        }
    }
}
