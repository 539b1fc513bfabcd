/*
 * Holds a single radius value for a chart option. It starts at a loader-supplied default and is
 * validated by a DoubleValidator on every set. JSON is loaded in the constructor only when it is
 * given, after the default is in place.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class RadiusOptions : OptionBase, RadiusOption, IChartOption
    {
        private double _radius;

        [ValueConverter(typeof(NullableDoubleConverter), new object[] {true, 0.75})]
        [Validator(typeof(DoubleValidator), new object[] {true, 0, 1, true})]
        public double radius
        {
            get
            {
                return _radius;
            }

            set
            {
                // The validator gets lower and upper bounds and flags from the loader, and its
                // return value replaces the argument. Whatever it returns is what gets compared
                // and stored.
                value = new DoubleValidator(ChartDataLoader.GetIntValue(1) != 0, new double?(ChartDataLoader.GetDoubleValue(0)), new double?(ChartDataLoader.GetIntValue(1)), ChartDataLoader.GetIntValue(1) != 0, ChartDataLoader.GetIntValue(0) != 0).validate(value, TextResources.DecodeText("", 59225), this);
                if (_radius != value)
                {
                    _radius = value;
                }
            }
        }

        public RadiusOptions(System.Text.Json.JsonElement? json = default, bool? strictMode = default) : base(default(System.Text.Json.JsonElement?), strictMode)
        {
            // The default is set before loading, so a radius missing from the JSON keeps this
            // value. skipLoad is 0 exactly when JSON is present.
            _radius = ChartDataLoader.GetDoubleValue(35);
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
                OptionHelper.LoadOptions<RadiusOptions>(this, json, strictMode);
            }
        }
    }
}
