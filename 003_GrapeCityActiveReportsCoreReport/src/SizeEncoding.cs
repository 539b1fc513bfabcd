/*
 * Has the same aggregate and sort fields as the shape encoding but is exposed through BinEncoding.
 * Both fields start null, and JSON, when present, is loaded over them.
 */
using GrapeCity.DataVisualization.Options;
using System.Collections.Generic;
using System.Text.Json;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class SizeEncoding : DataField, BinEncoding, IFieldLabel, IChartOption
    {
        private Aggregate? _aggregate;
        private ISortOrder _sort;

        [ValueConverter(typeof(NullableIntJsonConverter), new object[] { true, typeof(Aggregate) })]
        public Aggregate? aggregate
        {
            get => this._aggregate;
            set
            {
                Aggregate? oldValue = this._aggregate;
                Aggregate? newValue = value;
                // For example, a current value of null and an assigned zero-value enum compare
                // equal by GetValueOrDefault but not by HasValue, so the assignment is kept.
                if ((!(oldValue.GetValueOrDefault() == newValue.GetValueOrDefault() && oldValue.HasValue == newValue.HasValue))) { this._aggregate = value; }
            }
        }
        [ValueConverter(typeof(OrderConverter), new object[] { true })]
        public ISortOrder sort
        {
            get => this._sort;
            set
            {
                // Uses a reference comparison: assigning null clears the sort, and an equal but
                // separate instance still replaces it.
                if (!object.ReferenceEquals(this._sort, value)) { this._sort = value; }
            }
        }
        public SizeEncoding(JsonElement? json = null, bool? mutate = null)
        : base(null, mutate)
        {
            this._aggregate = null;
            this._sort = null;
            if (json != null) { OptionHelper.LoadOptions<SizeEncoding>(this, json, mutate); }
        }
    }
}
