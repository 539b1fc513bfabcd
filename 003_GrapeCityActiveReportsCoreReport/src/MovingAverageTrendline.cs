/*
 * Trendline option with a validated nullable period and a type property that reports the typeName
 * the constructor assigns. JSON, when supplied, is loaded only after typeName and the null period
 * are in place.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class MovingAverageTrendline : Trendline, IBandOverlayOption, TrendlineOption, ConditionOption, IChartOption
    {
        private double? _period;

        [ValueConverter(typeof(StringConverter), new object[] { true })]
        public override string type
        {
            get => this.typeName;
            // Assignments to type are discarded, so its value comes only from typeName.
            set { }
        }
        [ValueConverter(typeof(NullableDoubleConverter), new object[] { true, null, true })]
        [Validator(typeof(NullableDoubleValidator), new object[] { true, 2, null, false, true })]
        public double? period
        {
            get => this._period;
            set
            {
                double? newValue;
                double? oldValue;
                value = new NullableDoubleValidator(true, 2, null, false, true, false, false).validate(value, "period", this);
                oldValue = this._period;
                newValue = value;
                // Null and zero count as different here. If the old value is null and the new one
                // is 0, GetValueOrDefault gives 0 for both, but HasValue differs, so 0 is stored.
                if ((!(oldValue.GetValueOrDefault() == newValue.GetValueOrDefault() && oldValue.HasValue == newValue.HasValue))) { this._period = value; }
            }
        }
        public MovingAverageTrendline(JsonElement? json = null, bool? mutate = null)
        : base(null, mutate)
        {
            this.typeName = "selection";
            this._period = null;
            if (json != null) { OptionHelper.LoadOptions<MovingAverageTrendline>(this, json, mutate); }
        }
    }
}
