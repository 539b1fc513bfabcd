/*
 * Describes one plugin entry by a name, a type string and an arguments option. It is an
 * IPluginConfig, the element type of ChartOptions2.plugins. The name setter never stores null or
 * an empty string; either one is replaced by a resource text before the change check. The
 * constructor sets a resource-text name, an empty type and null arguments, then lets
 * OptionHelper.LoadOptions fill them when JSON is given.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{

    internal class PluginConfig : OptionBase, IPluginConfig, IChartOption
    {
        private string _name;

        private string _type;

        private IChartOption _arguments;

        [ValueConverter(typeof(StringConverter), new object[] { true })]
        public string name
        {
            get
            {
                return (string)_name;
            }

            set
            {
                int isNull;
                if (value != null)
                {
                    isNull = 0;
                }
                else
                {
                    isNull = 1;
                }

                // isEmpty ends as 0 both for an empty string and for null, since it starts at 0
                // and is set to 1 only for a non-empty string.
                int isEmpty = 0;
                if (isNull == 0)
                {
                    if (value == "")
                    {
                        isEmpty = 0;
                    }
                    else
                    {
                        isEmpty = 1;
                    }
                }

                // For example, assigning "" or null stores the resource text, while a non-empty
                // name such as "x" passes through unchanged.
                if (isNull != 0 || isEmpty == 0)
                {
                    value = TextResources.DecodeText("", 62696);
                }

                int changed;
                if (_name != value)
                {
                    changed = 0;
                }
                else
                {
                    changed = 1;
                }

                // changed is 0 when the strings differ by content, so only a different name is
                // written.
                if (changed == 0)
                {
                    _name = (string)value;
                }
            }
        }

        [ValueConverter(typeof(StringConverter), new object[] { true })]
        public string type
        {
            get
            {
                return (string)_type;
            }

            set
            {
                int changed;
                // type has no fallback: null and empty strings are stored as given, and only a
                // value that differs by content is written.
                if (_type != value)
                {
                    changed = 0;
                }
                else
                {
                    changed = 1;
                }

                if (changed == 0)
                {
                    _type = (string)value;
                }
            }
        }

        [ValueConverter(typeof(ObjectConverter), new object[] { false, "_Option" })]
        public IChartOption arguments
        {
            get
            {
                return (IChartOption)_arguments;
            }

            set
            { 
                // Accepts any IChartOption or null and stores it only when it differs from the
                // held one.
                if (_arguments != value)
                {
                    _arguments = (IChartOption)value;
                }
            }
        }

        public PluginConfig(global::System.Nullable<global::System.Text.Json.JsonElement> json = default, global::System.Nullable<bool> strict = default) : base(default(global::System.Nullable<global::System.Text.Json.JsonElement>), strict)
        {
            _name = TextResources.DecodeText("", 57654);
            _type = "";
            _arguments = null;
            int loadFlag;
            if (json.HasValue)
            {
                loadFlag = 0;
            }
            else
            {
                loadFlag = 1;
            }

            // Loading runs after the three defaults; without json they stay as set.
            if (loadFlag == 0)
            {
                OptionHelper.LoadOptions<PluginConfig>(this, json, strict);
            }
        }
    }
}
