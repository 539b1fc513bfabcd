/*
 * Accepts a string only when every part produced by splitting it on one pattern passes a second
 * pattern test, after optional leading characters are stripped. A null string passes through as
 * null without an error, and a failing string is reported and replaced by null.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    using ErrorCode = GrapeCity.DataVisualization.Chart.ErrorCode;
    internal class PatternStringValidator : ValidatorBase<string>
    {
        public PatternStringValidator(bool strictMode = true) : base(strictMode)
        {
        }

        public override string validate(string value, string property, object target)
        {
            if (value == null)
            {
                return default;
            }
            if (IsValidPattern(value))
            {
                return value;
            }
            this.ReportErrors(value, property, target, (ErrorCode)ChartDataLoader.GetIntValue(17));
            return default;
        }

        private bool IsValidPattern(string value)
        {
            // An empty part fails the whole string at once, before any stripping is tried.
            foreach (string part in StringExtensions.split(value, new PatternMatcher(TextResources.DecodeText("", 58315), "")))
            {
                if (part.Length == 0)
                {
                    return ChartDataLoader.GetIntValue(0) != 0;
                }
                string token = part;
                // Two different leading characters may each be removed once, in this order, so a
                // part that starts with both in that order is tested without either.
                if (StringExtensions.charAt(token, ChartDataLoader.GetDoubleValue(0)) == TextResources.DecodeText("", 61726))
                {
                    token = StringExtensions.slice(token, ChartDataLoader.GetDoubleValue(1));
                }
                if (StringExtensions.charAt(token, ChartDataLoader.GetDoubleValue(0)) == TextResources.DecodeText("", 59568))
                {
                    token = StringExtensions.slice(token, ChartDataLoader.GetDoubleValue(1));
                }
                if (!new PatternMatcher(TextResources.DecodeText("", 58032), "").test(token))
                {
                    return ChartDataLoader.GetIntValue(0) != 0;
                }
            }
            return ChartDataLoader.GetIntValue(1) != 0;
        }
    }
}
