/*
 * Configures Sankey nodes with the same style, hover, selection and palette slots as a flow, plus
 * numeric nodeGap, padAngle and width and an optional borderRadius. Unlike the flow, the
 * constructor starts the palette as an empty list rather than null. It gives nodeGap 10, padAngle
 * 1 and width 20, then loads JSON over those defaults when an element is passed. padAngle and
 * width run each assignment through a validator and keep the validator's result, while nodeGap is
 * stored as given.
 */
using System.Collections.Generic;
using System.Text.Json;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class SankeyNode : OptionBase, SankeyNodeConfig, IChartOption
    {
        private IMarkerStyle _style;
        private List<PaletteColor> _palette;
        private IMarkerStyle _hoverStyle;
        private ISelectionStyleOption _selectedStyle;
        private ISelectionStyleOption _unselectedStyle;
        private double _nodeGap;
        private double _padAngle;
        private double _width;
        private ICornerRadius _borderRadius;

        [ValueConverter(typeof(ObjectConverter), new object[] { false, "_DataPointStyleOption" })]
        public IMarkerStyle style
        {
            get => this._style;
            set
            {
                if (!object.ReferenceEquals(this._style, value)) { this._style = value; }
            }
        }
        [ValueConverter(typeof(PaletteConverter), new object[] { true })]
        [Validator(typeof(PaletteListValidator), new object[] { false, false })]
        public List<PaletteColor> palette
        {
            get => this._palette;
            set
            {
                // The value returned by PaletteListValidator replaces the argument, so both the
                // reference comparison and the store use the validated list.
                value = new PaletteListValidator(false, false).validate(value, "palette", this);
                if (!object.ReferenceEquals(this._palette, value)) { this._palette = ((List<PaletteColor>)value); }
            }
        }
        [ValueConverter(typeof(ObjectConverter), new object[] { false, "_DataPointStyleOption" })]
        public IMarkerStyle hoverStyle
        {
            get => this._hoverStyle;
            set
            {
                if (!object.ReferenceEquals(this._hoverStyle, value)) { this._hoverStyle = value; }
            }
        }
        [ValueConverter(typeof(ObjectConverter), new object[] { false, "_SelectionStyleOption" })]
        public ISelectionStyleOption selectedStyle
        {
            get => this._selectedStyle;
            set
            {
                if (!object.ReferenceEquals(this._selectedStyle, value)) { this._selectedStyle = value; }
            }
        }
        [ValueConverter(typeof(ObjectConverter), new object[] { false, "_SelectionStyleOption" })]
        public ISelectionStyleOption unselectedStyle
        {
            get => this._unselectedStyle;
            set
            {
                if (!object.ReferenceEquals(this._unselectedStyle, value)) { this._unselectedStyle = value; }
            }
        }
        /// <summary>
        /// The 10 here is the same number the constructor uses for nodeGap, just as 1 and 20 below
        /// match the constructor's padAngle and width.
        /// </summary>
        [ValueConverter(typeof(NullableDoubleConverter), new object[] { true, 10 })]
        public double nodeGap
        {
            get => this._nodeGap;
            set
            {
                // nodeGap has no validator, so any double is stored as given. For NaN the != test
                // is always true, so every NaN assignment writes the field.
                if (this._nodeGap != value) { this._nodeGap = value; }
            }
        }
        [ValueConverter(typeof(NullableDoubleConverter), new object[] { true, 1 })]
        [Validator(typeof(DoubleValidator), new object[] { true, 0, null, false })]
        public double padAngle
        {
            get => this._padAngle;
            set
            {
                // DoubleValidator's result replaces value before the comparison. How out-of-range
                // input is handled is therefore decided inside the validator, and this setter
                // stores whatever it returns.
                value = new DoubleValidator(true, 0, null, false, false).validate(value, "padAngle", this);
                if (this._padAngle != value) { this._padAngle = value; }
            }
        }
        [ValueConverter(typeof(NullableDoubleConverter), new object[] { true, 20 })]
        [Validator(typeof(FiniteNumberValidator2), new object[] { true })]
        public double width
        {
            get => this._width;
            set
            {
                // Follows the same pattern as padAngle: FiniteNumberValidator2 sees the value
                // first, and only its result can reach _width.
                value = new FiniteNumberValidator2(true).validate(value, "width", this);
                if (this._width != value) { this._width = value; }
            }
        }
        [ValueConverter(typeof(BorderRadiusJsonConverter), new object[] { false })]
        public ICornerRadius borderRadius
        {
            get => this._borderRadius;
            set
            {
                // Corner radius objects are compared by reference only. A null assignment clears
                // the field, matching the constructor's null default.
                if (!object.ReferenceEquals(this._borderRadius, value)) { this._borderRadius = value; }
            }
        }
        public SankeyNode(JsonElement? json = null, bool? mutate = null)
        : base(null, mutate)
        {
            this._style = null;
            this._palette = new List<PaletteColor>();
            this._hoverStyle = null;
            this._selectedStyle = null;
            this._unselectedStyle = null;
            this._nodeGap = 10;
            this._padAngle = 1;
            this._width = 20;
            this._borderRadius = null;
            if (json != null) { OptionHelper.LoadOptions<SankeyNode>(this, json, mutate); }
        }
    }
}
