/*
 * Describes a radial gradient color option: an extent keyword, a list of color stops and a list of
 * stop positions. The constructor creates empty lists and sets the extent default before any JSON
 * is loaded, so the lists start non-null even without JSON. The color type is fixed by the getter
 * and cannot be set. The position list is validated on every set, and a null is turned into an
 * empty list.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class GradientOptions : OptionBase, RadialGradientOption, IColorOption, IChartOption
    {
        private GrapeCity.DataVisualization.Options.GradientExtentKeyword _extentKeyword;

        private System.Collections.Generic.List<IGradientStop> _colorStops;

        private System.Collections.Generic.List<IGradientStopPosition> _position;

        public GrapeCity.DataVisualization.Options.ColorOptionType type
        {
            get
            {
                // The type is not stored. It is always computed from the loader value and cast to
                // ColorOptionType, so every instance reports the same type.
                return (GrapeCity.DataVisualization.Options.ColorOptionType)ChartDataLoader.GetIntValue(1);
            }

            // Assignments are ignored on purpose, so JSON loading or callers that set type cannot
            // change what the getter returns.
            set
            {
            }
        }

        [ValueConverter(typeof(NullableIntJsonConverter), new object[] {true, typeof(GrapeCity.DataVisualization.Options.GradientExtentKeyword), GrapeCity.DataVisualization.Options.GradientExtentKeyword.FarthestCorner})]
        public GrapeCity.DataVisualization.Options.GradientExtentKeyword extentKeyword
        {
            get
            {
                return _extentKeyword;
            }

            set
            {
                if (_extentKeyword != value)
                {
                    _extentKeyword = value;
                }
            }
        }

        [ValueConverter(typeof(ColorStopListConverter), new object[] {true})]
        public System.Collections.Generic.List<IGradientStop> colorStops
        {
            get
            {
                return _colorStops;
            }

            set
            {
                // The lists are compared by reference, not by content, so assigning a different
                // list with the same stops still replaces the stored one.
                if ((object)_colorStops != (object)value)
                {
                    _colorStops = value;
                }
            }
        }

        [ValueConverter(typeof(ItemListJsonConverter), new object[] {true, "_GradientPositionOption"})]
        [Validator(typeof(GradientPositionListValidator), new object[] {true})]
        public System.Collections.Generic.List<IGradientStopPosition> position
        {
            get
            {
                return _position;
            }

            set
            {
                // The value is validated first, and the test below uses the validator's result
                // rather than the raw argument.
                value = new GradientPositionListValidator(ChartDataLoader.GetIntValue(1) != 0).validate(value, TextResources.DecodeText("", 61350), this);
                if ((object)_position != (object)value)
                {
                    // A null position list is stored as a new empty list. Because the field starts
                    // as a non-null list, assigning null always counts as a change, and _position
                    // stays non-null.
                    if ((value == null ? 0 : 1) == 0)
                    {
                        value = new System.Collections.Generic.List<IGradientStopPosition>();
                    }

                    _position = value;
                }
            }
        }

        /// <summary>
        /// The base gets no JSON so that the defaults set below run first; loading afterwards lets
        /// JSON values replace them instead of being overwritten.
        /// </summary>
        public GradientOptions(System.Text.Json.JsonElement? json = default, bool? strictMode = default) : base(default(System.Text.Json.JsonElement?), strictMode)
        {
            _colorStops = new System.Collections.Generic.List<IGradientStop>();
            _extentKeyword = (GrapeCity.DataVisualization.Options.GradientExtentKeyword)ChartDataLoader.GetIntValue(14);
            _position = new System.Collections.Generic.List<IGradientStopPosition>();
            if (json.HasValue)
            {
                OptionHelper.LoadOptions<GradientOptions>(this, json, strictMode);
            }
        }
    }
}
