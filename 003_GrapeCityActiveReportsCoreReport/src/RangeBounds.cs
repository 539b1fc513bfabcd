/*
 * Stores the lower and upper bounds of a range as strings. Both start as null, and JSON is loaded
 * in the constructor only when it is given. Both setters skip the write only when the stored value
 * is non-null and equal to the new one; otherwise they assign.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class RangeBounds : OptionBase, RangeEncoding, IChartOption
    {
        private string _lower;

        private string _upper;

        [ValueConverter(typeof(StringConverter), new object[] {true})]
        public string lower
        {
            get
            {
                return _lower;
            }

            set
            {
                // When the stored value is null the assignment always happens, including null over
                // null, which leaves the state unchanged.
                if (_lower != null)
                {
                    if (_lower == value)
                    {
                        return;
                    }
                }

                _lower = value;
            }
        }

        [ValueConverter(typeof(StringConverter), new object[] {true})]
        public string upper
        {
            get
            {
                return _upper;
            }

            set
            {
                // Same rule as lower: an equal non-null value is skipped, and anything else is
                // stored.
                if (_upper != null)
                {
                    if (_upper == value)
                    {
                        return;
                    }
                }

                _upper = value;
            }
        }

        /// <summary>
        /// The bounds are reset to null before loading, so a bound missing from the JSON stays
        /// null.
        /// </summary>
        public RangeBounds(System.Text.Json.JsonElement? json = default, bool? strictMode = default) : base(default(System.Text.Json.JsonElement?), strictMode)
        {
            _lower = null;
            _upper = null;
            int skipLoad;
            if (json.HasValue)
            {
                skipLoad = 0;
            }
            else
            {
                skipLoad = 1;
            }

            if (skipLoad == 0)
            {
                OptionHelper.LoadOptions<RangeBounds>(this, json, strictMode);
            }
        }
    }
}
