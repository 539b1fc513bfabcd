/*
 * Names a set of source fields and the name they are gathered under, as a FieldOption that
 * Unpivot2's category can hold and that loads from JSON. Both fields start null, and LoadOptions
 * runs only when an instance is supplied.
 */
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;
using System.Collections.Generic;
using System.Text.Json;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class UnpivotFields : OptionBase, FieldOption, IChartOption
    {
        private List<string> fromValue;

        private string fieldAsValue;

        [ValueConverter(typeof(StringListConverter), new object[]{true}), Validator(typeof(StringListValidator), new object[]{true})]
        public List<string> from {
            get {
                return this.fromValue;
            }
            set {
                // The validator is given more arguments than the attribute lists: true, false,
                // false, true, true and no numeric limit. Its return value is what gets compared
                // and stored.
                value = new StringListValidator(true, false, false, true, true, default(double?)).validate(value, TextResources.DecodeText("", 62567), this);
                int num;
                // This is a reference comparison: the same list instance is a no-op, while an
                // equal copy replaces it.
                if (this.fromValue != value) {
                    num = 0;
                }
                else {
                    num = 1;
                }
                if (num == 0) {
                    this.fromValue = value;
                }
            }
        }

        [ValueConverter(typeof(StringConverter), new object[]{true})]
        public string fieldAs {
            get {
                return this.fieldAsValue;
            }
            set {
                int num;
                // The operands are swapped compared with the other setters, but string inequality
                // is symmetric, so the result is the same.
                if (value != this.fieldAsValue) {
                    num = 0;
                }
                else {
                    num = 1;
                }
                if (num == 0) {
                    this.fieldAsValue = value;
                }
            }
        }

        public UnpivotFields(System.Nullable<System.Text.Json.JsonElement> instance = default, System.Nullable<bool> runtime = default) : base(default(System.Nullable<System.Text.Json.JsonElement>), runtime) {
            this.fromValue = null;
            this.fieldAsValue = null;
            int num;
            if (instance.HasValue) {
                num = 0;
            }
            else {
                num = 1;
            }
            if (num == 0) {
                OptionHelper.LoadOptions<UnpivotFields>(this, instance, runtime);
            }
        }
    }
}
