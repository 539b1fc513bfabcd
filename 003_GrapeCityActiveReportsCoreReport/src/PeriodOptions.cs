/*
 * Holds the forward and backward forecast periods as plain doubles, both 0 before any JSON element
 * is passed to OptionHelper.LoadOptions. Each setter runs the incoming value through a new
 * DoubleValidator, built with the Validator attribute's arguments plus a trailing false, and
 * stores whatever it returns with no change check.
 */
using System.Text.Json;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Defines forecast periods.
    /// </summary>
    internal class PeriodOptions : OptionBase, IForecastOption, IChartOption
    {
        private double forwardPeriod_;
        private double backwardPeriod_;

        [ValueConverter(typeof(NullableDoubleConverter), new object[] { true, 0 })]
        [Validator(typeof(DoubleValidator), new object[] { true, 0, null, true })]
        public double backwardPeriod
        {
            get => backwardPeriod_;
            set
            {
                // The validator's return value, not the raw input, is stored; the property name
                // and this instance are passed to it too.
                value = new DoubleValidator(true, 0d, null, true, false).validate(value, "backwardPeriod", this);
                backwardPeriod_ = value;
            }
        }
        /// <summary>
        /// Gets or sets the forward period.
        /// </summary>
        [ValueConverter(typeof(NullableDoubleConverter), new object[] { true, 0 })]
        [Validator(typeof(DoubleValidator), new object[] { true, 0, null, true })]
        public double forwardPeriod
        {
            get => forwardPeriod_;
            set
            {
                value = new DoubleValidator(true, 0d, null, true, false).validate(value, "forwardPeriod", this);
                forwardPeriod_ = value;
            }
        }
        public PeriodOptions(JsonElement? j = null, bool? build = null) : base(null, build)
        {
            // These defaults match the 0 carried by the converter attributes.
            forwardPeriod_ = 0d;
            backwardPeriod_ = 0d;
            if (j.HasValue)
                OptionHelper.LoadOptions<PeriodOptions>(this, j, build);
        }
    }
}
