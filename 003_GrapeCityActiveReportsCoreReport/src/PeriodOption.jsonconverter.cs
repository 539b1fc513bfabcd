/*
 * Describes a moving-average trendline with an optional period. Its type property always reports
 * typeName, which the constructor sets to "movingaverage" before loading, and it ignores
 * assignment. The period setter runs every value, null included, through a NullableDoubleValidator
 * and stores the result.
 */
#pragma warning disable
using System;
using System.Text.Json;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class PeriodOption : global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.Trendline, global::MovingAverageOption, global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.TrendlineOption, global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.ConditionOption, global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.IChartOption
    {
        double? _period;

        /// <summary>
        /// The empty setter means a type written by LoadOptions or by any caller has no effect. The
        /// reported value comes only from typeName.
        /// </summary>
        [global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.ValueConverterAttribute(typeof(global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.StringConverter), new object[] {
            true})]
public override string type { get => typeName; set { } }

        /// <summary>
        /// The validator attribute arguments true, 2, null, false, true are the first five the
        /// setter passes; the setter adds two more false flags. Edit them together.
        /// </summary>
        [global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.ValueConverterAttribute(typeof(global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.NullableDoubleConverter), new object[] {
            true, null, true})]
[global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.ValidatorAttribute(typeof(global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.NullableDoubleValidator), new object[] {
            true, 2, null, false, true})]
public double? period
        {
            get => _period;

            set
            {
                // What validate returns is what gets compared and stored, so the validator may
                // alter the value. The period starts null and is never given a default number.
                value = new global::GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.NullableDoubleValidator(true, new double?((double)2), null, false, true, false, false).validate(value, "period", this);
                if (_period != value)
                {
                    _period = value;
                }
            }
        }

        public PeriodOption(global::System.Text.Json.JsonElement? json = null, bool? needValidation = default(bool?)) : base(default(System.Text.Json.JsonElement?), needValidation)
        {
            typeName = "movingaverage";
            this._period = default(double?);
            if (json != null)
            {
                OptionHelper.LoadOptions<PeriodOption>(this, json, needValidation);
            }
        }
    }
}
