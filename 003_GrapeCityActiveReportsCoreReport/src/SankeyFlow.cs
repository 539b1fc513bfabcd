/*
 * Carries the styling for Sankey flows: base, hover, selected and unselected styles, a palette and
 * a colour mode. The constructor leaves every style and the palette null and sets colorMode to
 * SankeyColorMode.None. Only if JSON is supplied does it then hand itself to
 * OptionHelper.LoadOptions, after those defaults are set. SankeyState creates a default instance
 * of this class whenever its flow would otherwise be null, so a state without loaded flow settings
 * carries one with every style and the palette unset.
 */
using GrapeCity.DataVisualization.Options;
using System.Collections.Generic;
using System.Text.Json;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class SankeyFlow : OptionBase, ISankeyFlow, IChartOption
    {
        private IMarkerStyle _style;
        private List<PaletteColor> _palette;
        private SankeyColorMode _colorMode;
        private IMarkerStyle _hoverStyle;
        private ISelectionStyleOption _selectedStyle;
        private ISelectionStyleOption _unselectedStyle;

        /// <summary>
        /// Style objects are compared by reference. Assigning the same instance changes nothing,
        /// while an equal but distinct object replaces the current one.
        /// </summary>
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
                // The incoming list goes through PaletteListValidator first, and whatever the
                // validator returns, not the raw argument, is compared and stored.
                value = new PaletteListValidator(false, false).validate(value, "palette", this);
                if (!object.ReferenceEquals(this._palette, value)) { this._palette = ((List<PaletteColor>)value); }
            }
        }
        /// <summary>
        /// The None passed to the converter matches the constructor's default for colorMode.
        /// </summary>
        [ValueConverter(typeof(NullableIntJsonConverter), new object[] { true, typeof(SankeyColorMode), SankeyColorMode.None })]
        public SankeyColorMode colorMode
        {
            get => this._colorMode;
            set
            {
                if (this._colorMode != value) { this._colorMode = value; }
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
        /// <summary>
        /// selectedStyle and unselectedStyle share one type and one converter hint, but each is set
        /// separately and neither falls back to the other in this class.
        /// </summary>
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
        public SankeyFlow(JsonElement? json = null, bool? mutate = null)
        : base(null, mutate)
        {
            this._style = null;
            this._palette = null;
            this._colorMode = SankeyColorMode.None;
            this._hoverStyle = null;
            this._selectedStyle = null;
            this._unselectedStyle = null;
            if (json != null) { OptionHelper.LoadOptions<SankeyFlow>(this, json, mutate); }
        }
    }
}
