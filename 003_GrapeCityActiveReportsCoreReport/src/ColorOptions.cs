/*
 * Holds a helper that wraps a CSS color string in a ChartColorStyle, and a gradient stop pairing
 * an optional "to" position with a validated color. ColorStopOptions follows the same pattern as
 * the other option classes: defaults first, then OptionHelper.LoadOptions when JSON is supplied.
 */
using System.Text.Json;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class ColorOptionFactory
    {
        public static IColorValue _buildCssColorOptionFromCss(string string_)
        {
            // Only null is rejected; any other string is stored unchanged as the color of a new
            // ChartColorStyle.
            if (string_ == null)
                return null;
            return new ChartColorStyle(null, null){color = string_};
        }
    }
    internal class ColorStopOptions : OptionBase, IColorGradientStep, IChartOption
    {
        private double? _to;

        private IColorOption _color;
        
[ValueConverter(typeof(NullableDoubleConverter), new object[] { false })]
        public double? to
        {
            get
            {
                return _to;
            }
            set
            {
                double? x_all = _to;
                double? x_all2 = value;
                // Nullable comparison: null and 0.0 count as different, so assigning 0.0 to an
                // unset stop stores it.
                if (((x_all.GetValueOrDefault() == x_all2.GetValueOrDefault()) & (x_all.HasValue == x_all2.HasValue)) == false)
                {
                    _to = value;
                }
            }
        }

[ValueConverter(typeof(ColorOptionConverter), new object[] { false })]
[Validator(typeof(ColorOptionValidator), new object[] { false, true })]
        public IColorOption color
        {
            get
            {
                return _color;
            }
            set
            {
                // This validator is built with a second argument of true, unlike the shape style
                // colors, matching the attribute above.
                value = new ColorOptionValidator(false, true, false, false).validate(value, "_LegendRange.color", this);
                if (object.ReferenceEquals(_color, value) == false)
                {
                    _color = value;
                }
            }
        }

        public ColorStopOptions(JsonElement? json = null, bool? clone = null)
            : base(null, clone)
        {
            _to = default(double?);
            _color = null;
            
            if (json.HasValue)
            {
                OptionHelper.LoadOptions<ColorStopOptions>(this, json, clone);
            }
        }
    }
}
