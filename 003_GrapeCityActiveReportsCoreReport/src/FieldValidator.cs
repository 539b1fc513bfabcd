/*
 * Checks a field option: a missing option, or one without fieldAs, is reported through
 * ReportErrors with a loader-supplied error code and comes back as null; any other option is
 * returned unchanged.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    using ErrorCode = GrapeCity.DataVisualization.Chart.ErrorCode;
    internal class FieldValidator : ValidatorBase<FieldOption>
    {
        public FieldValidator(bool strictMode = true) : base(strictMode)
        {
        }

        public override FieldOption validate(FieldOption value, string property, object target)
        {
            if (value == null)
            {
                // Here the reported value is the null option itself, while the fieldAs case below
                // reports decoded text instead.
                this.ReportErrors(value, property, target, (ErrorCode)ChartDataLoader.GetIntValue(16));
                return default;
            }
            if (value.fieldAs == null)
            {
                this.ReportErrors(TextResources.DecodeText("", 59224), property, target, (ErrorCode)ChartDataLoader.GetIntValue(76));
                return default;
            }
            else
            {
                return value;
            }
        }
    }
}
