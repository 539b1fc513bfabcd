/*
 * Holds a grouping transform made of a list of aggregate operations, the field names to group by,
 * and a concat setting. The constructor sets aggregate to null, groupby to an empty list and
 * concat to a ConcatOption of type fillAll, then loads any JSON over those defaults. Aggregate and
 * groupby are stored only as returned by their list validators.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    using System.Text.Json;
    using System.Collections.Generic;
    using GrapeCity.DataVisualization.Options;

    internal class GroupedTransform : TransformOptions, IGroupTransform, DataDefinition, IChartOption
    {
        private System.Collections.Generic.List<IAggregateOperation> aggregate_;
        private System.Collections.Generic.List<string> groupby_;
        private IConcatOptions concat_;

        [ValueConverter(typeof(ItemListJsonConverter), new object[] { true, "_AggregateOption" })]
        [Validator(typeof(ListOptionValidator), new object[] { true })]
        public System.Collections.Generic.List<IAggregateOperation> aggregate {
            get {
                return this.aggregate_;
            }
            set {
                // The stored list is the result of ListOptionValidator.validate, not necessarily
                // the list passed in.
                this.aggregate_ = new ListOptionValidator(true).validate(value, TextResources.DecodeText("1 - 10 aggregate options.", 63293), this);
            }
        }

        [ValueConverter(typeof(StringListConverter), new object[] { true })]
        [Validator(typeof(StringListValidator), new object[] { true, false, true })]
        public System.Collections.Generic.List<string> groupby {
            get {
                return this.groupby_;
            }
            set {
                this.groupby_ = new StringListValidator(true, false, true, true, true, default(double?)).validate(value, TextResources.DecodeText("0 - 15 data fields of the measure. Measures are used for splitting into individual elements of the same nature.", 62565), this);
            }
        }

        [ValueConverter(typeof(ConcatTypeJsonConverter), new object[] { true })]
        public IConcatOptions concat {
            get {
                return this.concat_;
            }
            set {
                // The second test makes a null field always rebuild: assigning null while concat_
                // is null still enters and builds the default.
                if((this.concat_ != value) || (this.concat_ == null))
                {
                    if(value == null)
                    {
                        // Null becomes the same fillAll ConcatOption the constructor uses, so
                        // concat reads non-null after any assignment.
                        this.concat_ =  new ConcatOption(default(System.Text.Json.JsonElement?), default(bool?)) { type = ConcatType.fillAll };
                    }
                    else
                    {
                        this.concat_ =  value;
                    }
                }
            }
        }

        public GroupedTransform(System.Text.Json.JsonElement? json = null, bool? odata = null) : base(default(System.Text.Json.JsonElement?), odata)
        {
            this.aggregate_ = null;
            // Sets type to TransformType's zero value before JSON loading can replace it.
            this.type = default(TransformType);
            this.groupby_ = new System.Collections.Generic.List<string>();
            this.concat_ = new ConcatOption(default(System.Text.Json.JsonElement?), default(bool?)) { type = ConcatType.fillAll };
            if (json.HasValue) {
                OptionHelper.LoadOptions<GroupedTransform>(this, json, odata);
            }
        }
    }
}
