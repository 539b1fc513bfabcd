/*
 * Normalizes a font weight string. A matching suffix is cut off, and a numeric weight equal to a
 * FontWeight member comes back as that member's name. A number inside a range is kept as the
 * stripped text, and non-numeric text is kept when it names a member. Anything else is reported
 * and yields null, and null passes through.
 */
using System;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;
using FontWeight = GrapeCity.ActiveReports.PageReportModel.FontWeight;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class FontWeightValidator : ValidatorBase<string>
    {
        public FontWeightValidator(bool strictMode) : base(strictMode)
        {
        }
        public override string validate(string value, string propertyName, object owner)
        {
            if (value == null)
            {
                return null;
            }
            // hadSuffix records whether the pattern matched, which later decides whether the error
            // reports the parsed number or the text.
            bool hadSuffix = (byte)ChartDataLoader.GetIntValue(0) != 0;
            PatternMatch match = StringExtensions.match(value, new PatternMatcher(TextResources.DecodeText("", 62971), ""));
            if (match != null)
            {
                // Only the text before the match is kept, so the match and everything after it are
                // discarded.
                value = StringExtensions.substring(value, ChartDataLoader.GetDoubleValue(0), match.index);
                hadSuffix = (byte)ChartDataLoader.GetIntValue(1) != 0;
            }
            double weight = DoubleHelper.parseFloat(value);
            if (!DoubleHelper.isNaN(weight))
            {
                int? enumValue = ScriptOperators._toEnumValueOrNull(weight, typeof(FontWeight));
                if (enumValue.HasValue)
                {
                    return EnumHelpers._enumValueToString(enumValue.Value, typeof(FontWeight));
                }
                // Numbers that are not enum members but lie inside this inclusive range are
                // returned as the stripped text, not renamed.
                if (ChartDataLoader.GetDoubleValue(1) <= weight && weight <= ChartDataLoader.GetDoubleValue(25))
                {
                    return value;
                }
            }
            else if (ScriptOperators._toEnumValueOrNull(value, typeof(FontWeight)).HasValue)
            {
                return value;
            }
            if (hadSuffix)
            {
                this.ReportErrors<double>(weight, propertyName, owner, (ErrorCode)ChartDataLoader.GetIntValue(17), Array.Empty<object>());
            }
            else
            {
                this.ReportErrors<string>(value, propertyName, owner, (ErrorCode)ChartDataLoader.GetIntValue(17), Array.Empty<object>());
            }
            return null;
        }
    }
}
