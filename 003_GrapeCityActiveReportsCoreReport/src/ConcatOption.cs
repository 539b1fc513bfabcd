/*
 * Stores a concatenation type and a list of integers. The constructor sets defaults first and lets
 * OptionHelper.LoadOptions overwrite them only when JSON is passed.
 */
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{

    internal class ConcatOption : OptionBase, IConcatOptions, IChartOption
    {
        private ConcatType _type;

        private global::System.Collections.Generic.List<int> _customArray;

        [ValueConverter(typeof(NullableIntJsonConverter), new object[] { true, typeof(ConcatType), ConcatType.End })]
        public ConcatType type
        {
            get
            {
                return (ConcatType)_type;
            }

            set
            {
                // Every value is stored, equal or not; there is no change check here.
                _type = (ConcatType)value;
            }
        }

        [ValueConverter(typeof(IntListJsonConverter), new object[] { true })]
        public global::System.Collections.Generic.List<int> customArray
        {
            get
            {
                return (global::System.Collections.Generic.List<int>)_customArray;
            }

            set
            { 
                // Null is swapped for a new empty list only when a different, non-null list is
                // held. Since the constructor starts with an empty list, this setter never leaves
                // customArray null after construction.
                if (_customArray != value)
                {
                    if ((value == null ? 0 : 1) == 0)
                    {
                        value = (new global::System.Collections.Generic.List<int>());
                    }

                    _customArray = (global::System.Collections.Generic.List<int>)value;
                }
            }
        }

        public ConcatOption(global::System.Nullable<global::System.Text.Json.JsonElement> json = default, global::System.Nullable<bool> strict = default) : base(default(global::System.Nullable<global::System.Text.Json.JsonElement>), strict)
        {
            {
                // The default type is the ConcatType whose value equals
                // ChartDataLoader.GetIntValue(1). The converter attribute names ConcatType.End
                // separately.
                _type = (ConcatType)ChartDataLoader.GetIntValue(1);
                _customArray = (global::System.Collections.Generic.List<int>)(new global::System.Collections.Generic.List<int>());
            }
            int loadFlag;
            if (json.HasValue)
            {
                loadFlag = 0;
            }
            else
            {
                loadFlag = 1;
            }

            // Loading runs after both defaults are in place; without json they stay as set.
            if (loadFlag == 0)
            {
                OptionHelper.LoadOptions<ConcatOption>(this, json, strict);
            }
        }
    }
}
