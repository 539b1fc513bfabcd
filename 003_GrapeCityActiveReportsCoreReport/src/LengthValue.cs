/*
 * Represents a length as a number plus a unit type, loadable from JSON. The constructor sets the
 * number to 0 and the type from ChartDataLoader.GetIntValue(14). It then applies JSON through
 * OptionHelper.LoadOptions only when an instance is given.
 */
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;
using System.Text.Json;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class LengthValue : OptionBase, Dimension, IChartOption
    {
        private double numberValue;

        private ValueOptionType typeValue;

        [ValueConverter(typeof(NullableIntJsonConverter), new object[]{true, typeof(ValueOptionType), ValueOptionType.Pixel})]
        public ValueOptionType type {
            get {
                return this.typeValue;
            }
            set {
                // Unlike value, this setter assigns without checking for a change.
                this.typeValue = value;
            }
        }

        [ValueConverter(typeof(NullableDoubleConverter), new object[]{true, 0})]
        public double value {
            get {
                return this.numberValue;
            }
            set {
                int num;
                // The double comparison is exact. 0.0 and -0.0 compare equal, so that change is
                // dropped. NaN never equals itself, so assigning NaN always stores it.
                if (this.numberValue != value) {
                    num = 0;
                }
                else {
                    num = 1;
                }
                if (num == 0) {
                    this.numberValue = value;
                }
            }
        }

        public LengthValue(System.Nullable<System.Text.Json.JsonElement> instance = default, System.Nullable<bool> runtime = default) : base(default(System.Nullable<System.Text.Json.JsonElement>), runtime) {
            this.numberValue = 0.0;
            // The integer GetIntValue returns is cast straight to ValueOptionType with no range
            // check.
            this.typeValue = (ValueOptionType)ChartDataLoader.GetIntValue(14);
            int num;
            if (instance.HasValue) {
                num = 0;
            }
            else {
                num = 1;
            }
            if (num == 0) {
                OptionHelper.LoadOptions<LengthValue>(this, instance, runtime);
            }
        }
    }
}
