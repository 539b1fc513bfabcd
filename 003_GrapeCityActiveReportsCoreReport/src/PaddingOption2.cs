/*
 * Wraps a single PaddingOption3 value. It starts null and is filled by OptionHelper.LoadOptions
 * only when the constructor receives JSON.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{

    internal class PaddingOption2 : OptionBase, IPaddingHolder, IChartOption
    {
        private PaddingOption3 _padding;

        [ValueConverter(typeof(ThicknessJsonConverter), new object[] { false })]
        public PaddingOption3 padding
        {
            get
            {
                return (PaddingOption3)_padding;
            }

            set
            { 
                // Null is stored as given, with no default offsets object, so padding can remain
                // null.
                if (_padding != value)
                {
                    _padding = (PaddingOption3)value;
                }
            }
        }

        public PaddingOption2(global::System.Nullable<global::System.Text.Json.JsonElement> json = default, global::System.Nullable<bool> strict = default) : base(default(global::System.Nullable<global::System.Text.Json.JsonElement>), strict)
        {
            _padding = null;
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
                // Runs after the null default, so anything loaded from json takes its place.
                OptionHelper.LoadOptions<PaddingOption2>(this, json, strict);
            }
        }
    }
}
