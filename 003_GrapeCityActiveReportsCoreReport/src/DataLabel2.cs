/*
 * Describes a data label: its text, text style, background style and an optional angle, all
 * loadable from JSON. The constructor sets text and angle to null and creates default StyleOption
 * and LabelStyleOption objects. It then runs OptionHelper.LoadOptions only if JSON is given. Each
 * setter writes only on a change. The two style setters replace null with a fresh default object,
 * and the angle setter first passes the value through a range validator.
 */
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;
using System.Text.Json;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class DataLabel2 : OptionBase, ILabelOption, IChartOption
    {
        private string textValue;

        private ILabelStyleOption textStyleValue;

        private BackgroundStyle styleValue;

        /// <summary>
        /// Null means no angle is set. Any other value reaches this field only through the -90 to
        /// 90 validator in labelAngle.
        /// </summary>
        private double? labelAngleValue;

        [ValueConverter(typeof(StringConverter), new object[]{true})]
        public string text {
            get {
                return this.textValue;
            }
            set {
                int num;
                // String comparison is by value, so assigning equal text stores nothing.
                if (this.textValue != value) {
                    num = 0;
                }
                else {
                    num = 1;
                }
                if (num == 0) {
                    this.textValue = value;
                }
            }
        }

        [ValueConverter(typeof(ObjectConverter), new object[]{false, "_LabelStyleOption"})]
        public ILabelStyleOption textStyle {
            get {
                return this.textStyleValue;
            }
            set {
                int num;
                // A null that differs from the current style becomes a new LabelStyleOption, so
                // textStyle stays non-null after construction.
                if (this.textStyleValue != value) {
                    num = 0;
                }
                else {
                    num = 1;
                }
                if (num == 0) {
                    if (value == null) {
                        value = new LabelStyleOption(default(System.Nullable<System.Text.Json.JsonElement>), default(System.Nullable<bool>));
                    }
                    this.textStyleValue = value;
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
                    // As with textStyle, a null is turned into an empty StyleOption, so readers of
                    // style never get null.
                    if (value == null) {
                        value = new StyleOption(default(System.Nullable<System.Text.Json.JsonElement>), default(System.Nullable<bool>));
                    }
                    this.styleValue = value;
                }
            }
        }

        [ValueConverter(typeof(NullableDoubleConverter), new object[]{true}), Validator(typeof(NullableDoubleValidator), new object[]{false, -90, 90, true})]
        public double? labelAngle {
            get {
                return this.labelAngleValue;
            }
            set {
                // The validator is built with the bounds from the Validator attribute, -90 and 90.
                // What is compared and stored is the value validate returns, not the raw input.
                value = new NullableDoubleValidator(false, -90.0, 90.0, true, false, false, false).validate(value, TextResources.DecodeText("", 59661), this);
                int num;
                // Nullable comparison is lifted: null against null counts as equal, and null
                // against 0 as different. Clearing an unset angle therefore stores nothing, while
                // setting 0 does store it.
                if (this.labelAngleValue != value) {
                    num = 0;
                }
                else {
                    num = 1;
                }
                if (num == 0) {
                    this.labelAngleValue = value;
                }
            }
        }

        /// <summary>
        /// The base gets no JSON, so the defaults set here are already present when LoadOptions
        /// applies the instance.
        /// </summary>
        public DataLabel2(System.Nullable<System.Text.Json.JsonElement> instance = default, System.Nullable<bool> runtime = default) : base(default(System.Nullable<System.Text.Json.JsonElement>), runtime) {
            this.textValue = default(string);
            this.labelAngleValue = default(double?);
            this.styleValue = new StyleOption(default(System.Nullable<System.Text.Json.JsonElement>), default(System.Nullable<bool>));
            this.textStyleValue = new LabelStyleOption(default(System.Nullable<System.Text.Json.JsonElement>), default(System.Nullable<bool>));
            int num;
            if (instance.HasValue) {
                num = 0;
            }
            else {
                num = 1;
            }
            if (num == 0) {
                OptionHelper.LoadOptions<DataLabel2>(this, instance, runtime);
            }
        }
    }
}
