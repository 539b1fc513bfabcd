/*
 * Holds grouping options for a data field: a sort order, a group mode, and two flags, one that
 * excludes nulls and one that limits sorting to before grouping. The constructor sets defaults (no
 * sort, Group.Cluster, both flags false) and loads from JSON through OptionHelper.LoadOptions only
 * when an element is given. Each setter stores the new value only when it differs from the current
 * one, with no validation or null substitution.
 */
using System.Text.Json;
using GrapeCity.DataVisualization.Options;

#nullable disable warnings
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class DataGroupingOptions : DataField, IGroupSort, IFieldLabel, IChartOption
    {
        private ISortOrder _sort;
        private Group _group;
        private bool _excludeNulls;
        private bool _onlySortBeforeGrouping;

        [ValueConverter(typeof(OrderConverter), new object[] { true })]
        public ISortOrder sort
        {
            get
            {
                return this._sort;
            }
            set
            {
                if (this._sort != value)
                {
                    this._sort = value;
                }
            }
        }

        /// <summary>
        /// The trailing Group.Cluster in the converter arguments is the same value the constructor
        /// assigns as the default.
        /// </summary>
        [ValueConverter(typeof(NullableIntJsonConverter), new object[] { true, typeof(Group), Group.Cluster })]
        public Group group
        {
            get
            {
                return this._group;
            }
            set
            {
                if (this._group != value)
                {
                    this._group = value;
                }
            }
        }

        [ValueConverter(typeof(NullableBoolJsonConverter), new object[] { true, false })]
        public bool excludeNulls
        {
            get
            {
                return this._excludeNulls;
            }
            set
            {
                if (this._excludeNulls != value)
                {
                    this._excludeNulls = value;
                }
            }
        }

        [ValueConverter(typeof(NullableBoolJsonConverter), new object[] { true, false })]
        public bool onlySortBeforeGrouping
        {
            get
            {
                return this._onlySortBeforeGrouping;
            }
            set
            {
                if (this._onlySortBeforeGrouping != value)
                {
                    this._onlySortBeforeGrouping = value;
                }
            }
        }

        public DataGroupingOptions(JsonElement? jsonOrLevel = default(JsonElement?), bool? strictMode = default(bool?))
            : base(null, strictMode)
        {
            // Unlike the other fields, sort has no default object and starts as null, so code that
            // reads sort must allow a missing order.
            this._sort = null;
            this._group = Group.Cluster;
            this._excludeNulls = false;
            this._onlySortBeforeGrouping = false;
            int num;
            // LoadOptions runs only when jsonOrLevel has a value, after the defaults are assigned.
            // The base constructor is given null rather than the JSON.
            if (jsonOrLevel.HasValue)
            {
                num = 0;
            }
            else
            {
                num = 1;
            }
            if (num == 0)
            {
                OptionHelper.LoadOptions<DataGroupingOptions>(this, jsonOrLevel, strictMode);
            }
        }
    }
}
