/*
 * Checks a margin by running each of its four sides through a NullableDoubleValidator with
 * loader-supplied bounds, then tests the left-right and top-bottom pairs against a limit on their
 * sum. A pair that fails is reset; otherwise the validated side values are written back. The same
 * Margin object is returned, and a null margin is returned as null without an error.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    using ErrorCode = GrapeCity.DataVisualization.Chart.ErrorCode;
    internal class ThicknessValidator : ValidatorBase<Margin>
    {
        public ThicknessValidator(bool strictMode = true) : base(strictMode)
        {
        }

        public override Margin validate(Margin value, string property, object target)
        {
            if (value == null)
            {
                return default;
            }
            // One validator instance serves all four sides. A side it turns into null falls back
            // to the loader default below.
            NullableDoubleValidator validator = new NullableDoubleValidator(defaultStrictMode, new double?(ChartDataLoader.GetDoubleValue(0)), new double?(ChartDataLoader.GetIntValue(1)), ChartDataLoader.GetIntValue(0) != 0, ChartDataLoader.GetIntValue(0) != 0, ChartDataLoader.GetIntValue(0) != 0, ChartDataLoader.GetIntValue(0) != 0);
            double? left = validator.validate(new double?(value.left), property, target);
            double leftValue = left.HasValue ? left.Value : ChartDataLoader.GetDoubleValue(0);
            double? right = validator.validate(new double?(value.right), property, target);
            double rightValue = right.HasValue ? right.Value : ChartDataLoader.GetDoubleValue(0);
            double? top = validator.validate(new double?(value.top), property, target);
            double topValue = top.HasValue ? top.Value : ChartDataLoader.GetDoubleValue(0);
            double? bottom = validator.validate(new double?(value.bottom), property, target);
            double bottomValue = bottom.HasValue ? bottom.Value : ChartDataLoader.GetDoubleValue(0);

            // Left and right are tested on their validated values but reported only when the raw
            // values also exceed the limit. In either case both sides are reset.
            if (leftValue + rightValue > ChartDataLoader.GetDoubleValue(1))
            {
                if (value.left + value.right > ChartDataLoader.GetDoubleValue(1))
                {
                    this.ReportErrors(value.left.ToString() + TextResources.DecodeText("", 60596) + value.right.ToString(), property, target, (ErrorCode)ChartDataLoader.GetIntValue(17));
                }
                value.left = ChartDataLoader.GetDoubleValue(0);
                value.right = ChartDataLoader.GetDoubleValue(0);
            }
            else
            {
                value.left = leftValue;
                value.right = rightValue;
            }

            // Top and bottom are reported and reset when either the raw sum or the validated sum
            // exceeds the limit, so this pair is checked more strictly than left and right.
            if (value.top + value.bottom > ChartDataLoader.GetDoubleValue(1) || topValue + bottomValue > ChartDataLoader.GetDoubleValue(1))
            {
                this.ReportErrors(value.top.ToString() + TextResources.DecodeText("", 60596) + value.bottom.ToString(), property, target, (ErrorCode)ChartDataLoader.GetIntValue(17));
                value.top = ChartDataLoader.GetDoubleValue(0);
                value.bottom = ChartDataLoader.GetDoubleValue(0);
            }
            else
            {
                value.top = topValue;
                value.bottom = bottomValue;
            }
            return value;
        }
    }
}
