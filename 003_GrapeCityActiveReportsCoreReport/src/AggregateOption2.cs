/*
 * Holds one optional aggregate setting on top of the DataField members. The setting starts empty,
 * and OptionHelper.LoadOptions fills it only when the constructor is given JSON.
 */
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{

    internal class AggregateOption2 : DataField, IAggregateOnly, IFieldLabel, IChartOption
    {
        private System.Nullable<Aggregate> _aggregate;

        [ValueConverter(typeof(NullableIntJsonConverter), new object[] { true, typeof(Aggregate) })]
        public System.Nullable<Aggregate> aggregate
        {
            get
            {
                return (System.Nullable<Aggregate>)_aggregate;
            }

            set
            { 
                int hasValue;
                if (_aggregate.HasValue)
                {
                    hasValue = 0;
                }
                else
                {
                    hasValue = 1;
                }

                // The equality check runs only when a value is already held, so from the empty
                // state any assignment, null included, is stored without comparing.
                if (hasValue == 0)
                {
                    System.Nullable<Aggregate> current = _aggregate;
                    System.Nullable<Aggregate> next = value;
                    // Both the underlying value and HasValue must match to count as unchanged, so
                    // going from a value to null, or from null to a value, is always stored.
                    if (current.GetValueOrDefault() == next.GetValueOrDefault() && current.HasValue == next.HasValue)
                    {
                        return;
                    }
                }

                _aggregate = value;
            }
        }

        /// <summary>
        /// The base gets no JSON. The field is reset first, and LoadOptions runs only when json has
        /// a value, so any loaded data lands on top of the empty default.
        /// </summary>
        public AggregateOption2(global::System.Nullable<global::System.Text.Json.JsonElement> json = default, global::System.Nullable<bool> strict = default) : base(default(global::System.Nullable<global::System.Text.Json.JsonElement>), strict)
        {
            _aggregate = default(System.Nullable<Aggregate>);
            int loadFlag;
            if (json.HasValue)
            {
                loadFlag = 0;
            }
            else
            {
                loadFlag = 1;
            }

            if (loadFlag == 0)
            {
                OptionHelper.LoadOptions<AggregateOption2>(this, json, strict);
            }
        }
    }
}
