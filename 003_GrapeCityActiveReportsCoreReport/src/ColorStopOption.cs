using System.Text.Json;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// One stop of a gradient: a CSS color and where it stands, as a fraction of the gradient (null: spread evenly).
    /// </summary>
    internal class ColorStopOption : OptionBase, IGradientStop, IChartOption
    {
        private string _color;

        private double? _stop;

        [ValueConverter(typeof(StringConverter), new object[] { true })]
        public string color
        {
            get
            {
                return _color;
            }
            set
            {
                _color = value;
            }
        }

        [ValueConverter(typeof(NullableDoubleConverter), new object[] { true })]
        public double? stop
        {
            get
            {
                return _stop;
            }
            set
            {
                _stop = value;
            }
        }

        public ColorStopOption(JsonElement? json = null, bool? strictMode = null)
            : base(null, strictMode)
        {
            if (json.HasValue)
            {
                OptionHelper.LoadOptions<ColorStopOption>(this, json, strictMode);
            }
        }
    }
}
