/*
 * Holds a width and a height as Dimension values. Each assignment is passed through a
 * RangeValueValidator, and the value is stored as the validator returns it. Both start null and
 * are filled only by the setters or by JSON loaded in the constructor.
 */
using System.Text.Json;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class SizeDimensions : OptionBase, SizeOption, IChartOption
    {
        private Dimension _width;
        private Dimension _height;

        [ValueConverter(typeof(ValueOptionTypedJsonConverter), new object[] { false, 0, 1, true, false })]
        [Validator(typeof(RangeValueValidator), new object[] { false, 0, 1, true, false })]
        public Dimension width
        {
            get => this._width;
            set
            {
                // The validator's result, not the raw argument, is what gets stored. The validator
                // is called with an empty property name rather than "width".
                value = new RangeValueValidator(false, 0, 1, true, false, false).validate(value, "", this);
                if (!object.ReferenceEquals(this._width, value)) { this._width = value; }
            }
        }
        [ValueConverter(typeof(ValueOptionTypedJsonConverter), new object[] { false, 0, 1, true, false })]
        [Validator(typeof(RangeValueValidator), new object[] { false, 0, 1, true, false })]
        public Dimension height
        {
            get => this._height;
            set
            {
                value = new RangeValueValidator(false, 0, 1, true, false, false).validate(value, "", this);
                // Height uses the same validator arguments as width, so both dimensions accept the
                // same values.
                if (!object.ReferenceEquals(this._height, value)) { this._height = value; }
            }
        }
        public SizeDimensions(JsonElement? json = null, bool? mutate = null)
        : base(null, mutate)
        {
            this._width = null;
            this._height = null;
            if (json != null) { OptionHelper.LoadOptions<SizeDimensions>(this, json, mutate); }
        }
    }
}
