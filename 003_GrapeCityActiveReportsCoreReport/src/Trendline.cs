/*
 * Defines a trendline's options: style, label, field list, detail level, detail key, an optional
 * density and a text label object. The constructor fills defaults, sets detail level to Total and
 * leaves the rest null. It then calls OptionHelper.LoadOptions<Trendline> only when JSON is given.
 * Each setter writes only on a change. style and text swap null for a new default object, and
 * detailLevel runs a validator bounded by Total and Trellis before comparing.
 * WeightedMovingAverageTrendline calls this constructor without JSON and loads afterwards with its
 * own type.
 */
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;
using System.Collections.Generic;
using System.Text.Json;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class Trendline : ElementOptions, TrendlineOption, ConditionOption, IChartOption
    {
        private BackgroundStyle styleValue;

        private string labelValue;

        private List<string> fieldValue;

        private DetailLevel detailLevelValue;

        private List<AggregateValue> detailKeyValue;

        private double? densityValue;

        /// <summary>
        /// The constructor and the text setter keep this field non-null.
        /// </summary>
        private IPositioned textValue;

        [ValueConverter(typeof(ObjectConverter), new object[]{false, "_TrendlineTextOption"})]
        public IPositioned text {
            get {
                return this.textValue;
            }
            set {
                int num;
                // A null that differs from the current label is replaced by a fresh TrendlineLabel
                // instead of being stored.
                if (this.textValue != value) {
                    num = 0;
                }
                else {
                    num = 1;
                }
                if (num == 0) {
                    if (value == null) {
                        value = new TrendlineLabel(default(System.Nullable<System.Text.Json.JsonElement>), default(System.Nullable<bool>));
                    }
                    this.textValue = value;
                }
            }
        }

        [ValueConverter(typeof(NullableDoubleConverter), new object[]{true})]
        public double? density {
            get {
                return this.densityValue;
            }
            set {
                int num;
                // Lifted comparison: null and null are equal, so an unset density stays untouched
                // when cleared, while 0 against null is a change and is stored.
                if (this.densityValue != value) {
                    num = 0;
                }
                else {
                    num = 1;
                }
                if (num == 0) {
                    this.densityValue = value;
                }
            }
        }

        [ValueConverter(typeof(ValueListJsonConverter), new object[]{true})]
        public List<AggregateValue> detailKey {
            get {
                return this.detailKeyValue;
            }
            set {
                int num;
                // List comparison is by reference. A new list with the same items is still stored,
                // and changes made to the current list in place show without any setter call.
                if (this.detailKeyValue != value) {
                    num = 0;
                }
                else {
                    num = 1;
                }
                if (num == 0) {
                    this.detailKeyValue = value;
                }
            }
        }

        [ValueConverter(typeof(NullableIntJsonConverter), new object[]{true, typeof(DetailLevel), DetailLevel.Total}), Validator(typeof(DetailLevelValidator), new object[]{false, DetailLevel.Total, DetailLevel.Trellis})]
        public DetailLevel detailLevel {
            get {
                return this.detailLevelValue;
            }
            set {
                int num;
                // Validation runs before the change check, so what is compared and stored is the
                // validator's result, bounded by Total and Trellis as in the Validator attribute.
                value = new DetailLevelValidator(false, DetailLevel.Total, DetailLevel.Trellis).validate(value, TextResources.DecodeText("", 61746), this);
                if (this.detailLevelValue != value) {
                    num = 0;
                }
                else {
                    num = 1;
                }
                if (num == 0) {
                    this.detailLevelValue = value;
                }
            }
        }

        [ValueConverter(typeof(SplitStringListJsonConverter), new object[]{true})]
        public List<string> @field {
            get {
                return this.fieldValue;
            }
            set {
                int num;
                // This is also a reference comparison: assigning the same list instance stores
                // nothing, while an equal copy replaces it.
                if (this.fieldValue != value) {
                    num = 0;
                }
                else {
                    num = 1;
                }
                if (num == 0) {
                    this.fieldValue = value;
                }
            }
        }

        [ValueConverter(typeof(ObjectConverter), new object[]{true, "_StyleOption", false, false, ErrorCode.StyleRequired})]
        public BackgroundStyle style {
            get {
                return this.styleValue;
            }
            set {
                int num;
                if (this.styleValue != value) {
                    num = 0;
                }
                else {
                    num = 1;
                }
                if (num == 0) {
                    // Null becomes an empty StyleOption, so style stays non-null, matching the
                    // constructor's default.
                    if (value == null) {
                        value = new StyleOption(default(System.Nullable<System.Text.Json.JsonElement>), default(System.Nullable<bool>));
                    }
                    this.styleValue = value;
                }
            }
        }

        [ValueConverter(typeof(StringConverter), new object[]{true})]
        public string label {
            get {
                return this.labelValue;
            }
            set {
                int num;
                // Strings compare by value, so an equal label is not reassigned.
                if (this.labelValue != value) {
                    num = 0;
                }
                else {
                    num = 1;
                }
                if (num == 0) {
                    this.labelValue = value;
                }
            }
        }

        /// <summary>
        /// The base gets no JSON, so the defaults below are set first and LoadOptions then
        /// overrides them from the instance.
        /// </summary>
        public Trendline(System.Nullable<System.Text.Json.JsonElement> instance = default, System.Nullable<bool> runtime = default) : base(default(System.Nullable<System.Text.Json.JsonElement>), runtime) {
            this.styleValue = new StyleOption(default(System.Nullable<System.Text.Json.JsonElement>), default(System.Nullable<bool>));
            this.labelValue = default(string);
            this.fieldValue = default(List<string>);
            // Total is also the default named in the detailLevel converter attribute and the lower
            // bound of its validator.
            this.detailLevelValue = DetailLevel.Total;
            this.detailKeyValue = default(List<AggregateValue>);
            this.densityValue = default(double?);
            this.textValue = new TrendlineLabel(default(System.Nullable<System.Text.Json.JsonElement>), default(System.Nullable<bool>));
            int num;
            if (instance.HasValue) {
                num = 0;
            }
            else {
                num = 1;
            }
            if (num == 0) {
                OptionHelper.LoadOptions<Trendline>(this, instance, runtime);
            }
        }
    }
}
