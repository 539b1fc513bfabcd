/*
 * Describes an unpivot transform: a names list, a category field option, and the names given to
 * the value field and the output. It derives from TransformOptions and reuses that class's names
 * storage through an overriding property. The constructor nulls its own fields and sets type from
 * ChartDataLoader.GetIntValue(14) cast to TransformType. It then applies JSON through
 * OptionHelper.LoadOptions only when one is given. names and category run a validator before the
 * change check, so the stored value is whatever the validator returns.
 */
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;
using System.Collections.Generic;
using System.Text.Json;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class Unpivot2 : TransformOptions, CategoryValueSpec, DataDefinition, IChartOption
    {
        private FieldOption categoryValue;

        private string valueFieldAsValue;

        private string outputAsValue;

        [ValueConverter(typeof(StringListConverter), new object[]{true}), Validator(typeof(StringListValidator), new object[]{true, false, false, false, true, 1})]
        public override List<string> names {
            get {
                // namesValue is declared in TransformOptions, not in this class.
                return this.namesValue;
            }
            set {
                // The arguments repeat those in the Validator attribute, including the final 1.
                // The validator's return value replaces the input before the comparison.
                value = new StringListValidator(true, false, false, false, true, 1.0).validate(value, TextResources.DecodeText("", 60190), this);
                int num;
                // This compares list references, so an equal copy of the list is still stored.
                if (this.namesValue != value) {
                    num = 0;
                }
                else {
                    num = 1;
                }
                if (num == 0) {
                    this.namesValue = value;
                }
            }
        }

        [ValueConverter(typeof(ObjectConverter), new object[]{true, "_UnpivotCategoryOption"}), Validator(typeof(FieldValidator), new object[]{true})]
        public FieldOption category {
            get {
                return this.categoryValue;
            }
            set {
                // The category is validated first, and the validator's result is what gets
                // compared and kept. UnpivotFields is one FieldOption that can be held here.
                value = new FieldValidator(true).validate(value, TextResources.DecodeText("", 62020), this);
                int num;
                if (this.categoryValue != value) {
                    num = 0;
                }
                else {
                    num = 1;
                }
                if (num == 0) {
                    this.categoryValue = value;
                }
            }
        }

        [ValueConverter(typeof(StringConverter), new object[]{true})]
        public string valueFieldAs {
            get {
                return this.valueFieldAsValue;
            }
            set {
                int num;
                // Strings compare by value, so an unchanged name stores nothing.
                if (this.valueFieldAsValue != value) {
                    num = 0;
                }
                else {
                    num = 1;
                }
                if (num == 0) {
                    this.valueFieldAsValue = value;
                }
            }
        }

        [ValueConverter(typeof(StringConverter), new object[]{true})]
        public string outputAs {
            get {
                return this.outputAsValue;
            }
            set {
                int num;
                // Same change-only write as valueFieldAs.
                if (this.outputAsValue != value) {
                    num = 0;
                }
                else {
                    num = 1;
                }
                if (num == 0) {
                    this.outputAsValue = value;
                }
            }
        }

        public Unpivot2(System.Nullable<System.Text.Json.JsonElement> instance = default, System.Nullable<bool> runtime = default) : base(default(System.Nullable<System.Text.Json.JsonElement>), runtime) {
            this.categoryValue = null;
            this.valueFieldAsValue = null;
            this.outputAsValue = null;
            // type is set through the inherited property, before any JSON is loaded, so an
            // instance can still override it.
            this.type = (TransformType)ChartDataLoader.GetIntValue(14);
            int num;
            if (instance.HasValue) {
                num = 0;
            }
            else {
                num = 1;
            }
            if (num == 0) {
                OptionHelper.LoadOptions<Unpivot2>(this, instance, runtime);
            }
        }
    }
}
