/*
 * Adapts IntRangeValidator to non-nullable ints. It wraps the value, leaves all checks, defaults
 * and clamping to the inner validator, and unwraps the result.
 */
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class IntValidator : ValidatorBase<int>
    {
        private IntRangeValidator innerValidator;
        public IntValidator(bool strictMode, int? defaultValue = default, int? minValue = default, int? maxValue = default, bool clampToBounds = false) : base(strictMode)
        {
            innerValidator = new IntRangeValidator(strictMode, defaultValue, minValue, maxValue, clampToBounds);
        }
        public override int validate(int value, string propertyName, object owner)
        {
            // The input is never null here, so defaultValue comes back only after a bound
            // violation without clamping.
            return this.innerValidator.validate((int?)value, propertyName, owner).Value;
        }
    }
}
