/*
 * Configures a range-field transform: a field range, a label range, an optional aggregate and an
 * excludeNulls flag. The setters enforce two rules. A field range set without both bounds is
 * discarded to null. A null label is replaced by an empty RangeBounds. The constructor sets null
 * and flag defaults before loading JSON, so these rules also apply to values that come from JSON.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class RangeFieldOptions : TransformOption, RangeFieldOption, IFieldAggregate, IChartOption
    {
        private RangeEncoding _field;

        private RangeEncoding _label;

        private System.Nullable<GrapeCity.DataVisualization.Options.Aggregate> _aggregate;

        private bool _excludeNulls;

        /// <summary>
        /// The transform type is a fixed decoded string returned on every read; it cannot be set.
        /// </summary>
        public override string type => TextResources.DecodeText("", 63735);

        [ValueConverter(typeof(ObjectConverter), new object[] {false, "_RangeFieldOption"})]
        public RangeEncoding field
        {
            get
            {
                return _field;
            }

            set
            {
                // Reference comparison: assigning the same object again does nothing, even if its
                // bounds were changed after the first assignment.
                if ((object)_field != (object)value)
                {
                    _field = value;
                    int isNull;
                    if (value != null)
                    {
                        isNull = 0;
                    }
                    else
                    {
                        isNull = 1;
                    }

                    if (isNull == 0)
                    {
                        int missingUpper;
                        if (value.upper != null)
                        {
                            missingUpper = 0;
                        }
                        else
                        {
                            missingUpper = 1;
                        }

                        // A range missing either bound is dropped. For example, upper "10" with
                        // lower null leaves _field null. Only a range with both bounds non-null is
                        // kept.
                        if (missingUpper != 0 || (value.lower == null ? 0 : 1) == 0)
                        {
                            _field = null;
                        }
                    }
                }
            }
        }

        [ValueConverter(typeof(ObjectConverter), new object[] {false, "_RangeFieldOption"})]
        public RangeEncoding label
        {
            get
            {
                return _label;
            }

            set
            {
                if ((object)_label != (object)value)
                {
                    // Null is never stored as the label. It becomes a new RangeBounds with both
                    // bounds null, so readers of label always get an object.
                    if ((value == null ? 0 : 1) == 0)
                    {
                        value = new RangeBounds(default(System.Text.Json.JsonElement?), default(bool?));
                    }

                    _label = value;
                }
            }
        }

        [ValueConverter(typeof(NullableIntJsonConverter), new object[] {true, typeof(GrapeCity.DataVisualization.Options.Aggregate)})]
        public System.Nullable<GrapeCity.DataVisualization.Options.Aggregate> aggregate
        {
            get
            {
                return _aggregate;
            }

            set
            {
                // While no aggregate is set, any assignment is written; once one is set, only a
                // different value is written. Nullable equality treats null and a value as
                // unequal.
                if (_aggregate.HasValue)
                {
                    if (_aggregate == value)
                    {
                        return;
                    }
                }

                _aggregate = value;
            }
        }

        [ValueConverter(typeof(NullableBoolJsonConverter), new object[] {true, false})]
        public bool excludeNulls
        {
            get
            {
                return _excludeNulls;
            }

            set
            {
                if (_excludeNulls != value)
                {
                    _excludeNulls = value;
                }
            }
        }

        /// <summary>
        /// The base gets no JSON, so the defaults below are set before anything is loaded. JSON
        /// values then go through the setters and their rules.
        /// </summary>
        public RangeFieldOptions(System.Text.Json.JsonElement? json = default, bool? strictMode = default) : base(default(System.Text.Json.JsonElement?), strictMode)
        {
            _field = null;
            _label = null;
            _aggregate = default(System.Nullable<GrapeCity.DataVisualization.Options.Aggregate>);
            _excludeNulls = ChartDataLoader.GetIntValue(0) != 0;
            if (json.HasValue)
            {
                OptionHelper.LoadOptions<RangeFieldOptions>(this, json, strictMode);
            }
        }
    }
}
