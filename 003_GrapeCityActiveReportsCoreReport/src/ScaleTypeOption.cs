/*
 * Wraps an optional value-scale type as a JSON-loadable chart option. It starts unset (null) and
 * is filled by OptionHelper.LoadOptions only when JSON is passed in.
 */
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;
using System.Text.Json;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class ScaleTypeOption : OptionBase, IScaleOption, IChartOption
    {
        private ValueScaleType? typeValue;

        [ValueConverter(typeof(NullableIntJsonConverter), new object[]{true, typeof(ValueScaleType)})]
        public ValueScaleType? type {
            get {
                return this.typeValue;
            }
            set {
                int num;
                // The early return happens only when a type is already set and equals the new one.
                // When the current type is null the assignment always runs. For example, null then
                // null stores null again, and null then a value stores that value.
                if (this.typeValue.HasValue) {
                    num = 0;
                }
                else {
                    num = 1;
                }
                if (num == 0) {
                    if (this.typeValue == value) {
                        return;
                    }
                }
                this.typeValue = value;
            }
        }

        public ScaleTypeOption(System.Nullable<System.Text.Json.JsonElement> instance = default, System.Nullable<bool> runtime = default) : base(default(System.Nullable<System.Text.Json.JsonElement>), runtime) {
            this.typeValue = default(ValueScaleType?);
            int num;
            if (instance.HasValue) {
                num = 0;
            }
            else {
                num = 1;
            }
            if (num == 0) {
                OptionHelper.LoadOptions<ScaleTypeOption>(this, instance, runtime);
            }
        }
    }
}
