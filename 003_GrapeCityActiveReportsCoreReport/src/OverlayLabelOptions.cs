/*
 * Describes a text label placed over a chart: its text, whether it shows, a position, a text style
 * and a background style. Defaults are no text, shown, top-left, and fresh style objects. A
 * supplied JSON element is then loaded over these defaults.
 */
using System.Text.Json;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class OverlayLabelOptions : OptionBase, OverlayLabelOption, IChartOption
    {
        private string _text;
        private bool _display;
        private OverlayLabelPosition _position;
        private TextStyle _textStyle;
        private BackgroundStyle _style;
        [ValueConverter(typeof(ObjectConverter), new object[] { true, "_StyleOption", false, false, ErrorCode.StyleRequired })]
        public BackgroundStyle style
        {
            get => _style;
            // Null becomes a new StyleOption, keeping style non-null.
            set { if ( _style != value) { value ??= new StyleOption(); _style = value; } }
        }
        [ValueConverter(typeof(StringConverter), new object[] { false })]
        public string text
        {
            get => _text;
            set { if ( _text != value) { _text = value; } }
        }
        [ValueConverter(typeof(NullableBoolJsonConverter), new object[] { false, true })]
        public bool display
        {
            get => _display;
            set { if ( _display != value) { _display = value; } }
        }
        [ValueConverter(typeof(NullableIntJsonConverter), new object[] { true, typeof(OverlayLabelPosition), OverlayLabelPosition.TopLeft })]
        public OverlayLabelPosition position
        {
            get => _position;
            set { if ( _position != value) { _position = value; } }
        }
        [ValueConverter(typeof(ObjectConverter), new object[] { false, "_TextStyleOption" })]
        public TextStyle textStyle
        {
            get => _textStyle;
            // As with style, a null assignment is replaced by a new TextStyleOptions, so neither
            // this setter nor the constructor leaves textStyle null.
            set { if ( _textStyle != value) { value ??= new TextStyleOptions(); _textStyle = value; } }
        }
        public OverlayLabelOptions(JsonElement? element = default, bool? strictMode = default) : base(default(JsonElement?), strictMode)
        {
            _text = null;
            _textStyle = new TextStyleOptions();
            _position = OverlayLabelPosition.TopLeft;
            _style = new StyleOption();
            // display starts true, so the label appears unless loaded data turns it off.
            _display = true;
            if ( element.HasValue) { OptionHelper.LoadOptions<OverlayLabelOptions>(this, element, strictMode); }
        }
    }
}
