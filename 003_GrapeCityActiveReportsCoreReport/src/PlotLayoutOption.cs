/*
 * Holds a list of strings, plots, and a layoutMode string. plots starts as an empty list and
 * layoutMode as null, and both may then be set by OptionHelper.LoadOptions when JSON is passed to
 * the constructor.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{

    internal class PlotLayoutOption : OptionBase, ILayoutConfig, IChartOption
    {
        private global::System.Collections.Generic.List<string> _plots;

        private string _layoutMode;

        [ValueConverter(typeof(StringListConverter2), new object[] { true })]
        [Validator(typeof(StringListTrimValidator), new object[] { false })]
        public global::System.Collections.Generic.List<string> plots
        {
            get
            {
                return (global::System.Collections.Generic.List<string>)_plots;
            }

            set
            {
                // StringListTrimValidator runs before the change check, and its result is what
                // gets stored. A null it returns is stored as null, since this setter has no
                // fallback list.
                value = new StringListTrimValidator(ChartDataLoader.GetIntValue(0) != 0).validate(value, TextResources.DecodeText("", 63195), this);
                if (_plots != value)
                {
                    _plots = (global::System.Collections.Generic.List<string>)value;
                }
            }
        }

        [ValueConverter(typeof(StringConverter), new object[] { true })]
        public string layoutMode
        {
            get
            {
                return (string)_layoutMode;
            }

            set
            { 
                int isNull;
                if (_layoutMode != null)
                {
                    isNull = 0;
                }
                else
                {
                    isNull = 1;
                }

                // When a mode is held, a value equal to it by string content is ignored. From
                // null, any value is stored, so in effect the setter writes whatever differs, null
                // included.
                if (isNull == 0)
                {
                    int unchanged;
                    if (_layoutMode != value)
                    {
                        unchanged = 0;
                    }
                    else
                    {
                        unchanged = 1;
                    }

                    if (unchanged != 0)
                    {
                        return;
                    }
                }

                _layoutMode = (string)value;
            }
        }

        public PlotLayoutOption(global::System.Nullable<global::System.Text.Json.JsonElement> json = default, global::System.Nullable<bool> strict = default) : base(default(global::System.Nullable<global::System.Text.Json.JsonElement>), strict)
        {
            {
                // With no JSON, reading layoutMode gives null and plots gives an empty list.
                _plots = (global::System.Collections.Generic.List<string>)(new global::System.Collections.Generic.List<string>());
                _layoutMode = null;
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

            if (loadFlag == 0)
            {
                OptionHelper.LoadOptions<PlotLayoutOption>(this, json, strict);
            }
        }
    }
}
