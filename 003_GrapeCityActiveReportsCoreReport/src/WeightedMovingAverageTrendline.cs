/*
 * Extends Trendline with an optional period and a fixed type name. The base constructor sets
 * trendline defaults without JSON. This constructor then sets typeName and clears the period
 * before loading JSON through OptionHelper.LoadOptions<WeightedMovingAverageTrendline>, so the
 * load covers the added properties too.
 */
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;
using System.Text.Json;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class WeightedMovingAverageTrendline : Trendline, ExponentialAverageOption, TrendlineOption, ConditionOption, IChartOption
    {
        private double? periodValue;

        /// <summary>
        /// type reports typeName, and any assignment through this property is discarded.
        /// </summary>
        [ValueConverter(typeof(StringConverter), new object[]{true})]
        public override string type {
            get {
                return this.typeName;
            }
            set {
            }
        }

        [ValueConverter(typeof(NullableDoubleConverter), new object[]{true, null, true}), Validator(typeof(NullableDoubleValidator), new object[]{true, 2, null, false, true})]
        public double? period {
            get {
                return this.periodValue;
            }
            set {
                // The validator uses the attribute's settings: a lower bound of 2 and no upper
                // bound. The stored period is the validator's result, not the raw input.
                value = new NullableDoubleValidator(true, 2.0, default(double?), false, true, false, false).validate(value, TextResources.DecodeText("", 57520), this);
                int num;
                // Lifted comparison: null against null is equal, so clearing an unset period
                // stores nothing.
                if (this.periodValue != value) {
                    num = 0;
                }
                else {
                    num = 1;
                }
                if (num == 0) {
                    this.periodValue = value;
                }
            }
        }

        /// <summary>
        /// Passing no JSON to Trendline keeps the base from loading, so a single load below runs
        /// after typeName and period are set.
        /// </summary>
        public WeightedMovingAverageTrendline(System.Nullable<System.Text.Json.JsonElement> instance = default, System.Nullable<bool> runtime = default) : base(default(System.Nullable<System.Text.Json.JsonElement>), runtime) {
            this.typeName = TextResources.DecodeText("", 62994);
            this.periodValue = default(double?);
            int num;
            if (instance.HasValue) {
                num = 0;
            }
            else {
                num = 1;
            }
            if (num == 0) {
                OptionHelper.LoadOptions<WeightedMovingAverageTrendline>(this, instance, runtime);
            }
        }
    }
}
