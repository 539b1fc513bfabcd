/*
 * Series style that adds a value field, a key and a nullable symbols flag. Each has a property
 * plus a pair of _get/_set methods that read and write the backing field directly. The constructor
 * nulls all three and loads JSON on top when an element is given.
 */
using System.Collections.Generic;
using System.Text.Json;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class SelectionNodeStyle : SeriesStyle, global::SeriesStyle, IMarkerStyle, IChartOption, ILegendItemProperties, IMarkerProperties
    {
        private string _valueField;
        private AggregateValue _key;
        private bool? _symbols;

        [ValueConverter(typeof(StringConverter), new object[] { true })]
        public string valueField
        {
            get => this._valueField;
            set
            {
                // When the field is null the value is stored outright, otherwise only if it
                // differs. Either way, the field ends up holding the new value.
                if ((this._valueField != null))
                {
                    if (this._valueField != value) { this._valueField = value; }
                }
                else { this._valueField = value; }
            }
        }
        [ValueConverter(typeof(PrimitiveValueJsonConverter), new object[] { false })]
        public AggregateValue key
        {
            get => this._key;
            set
            {
                if ((this._key != null))
                {
                    // This != uses whatever equality AggregateValue defines. If that reports the
                    // two values as equal, the existing instance is kept.
                    if (this._key != value) { this._key = value; }
                }
                else { this._key = value; }
            }
        }
        [ValueConverter(typeof(NullableBoolJsonConverter), new object[] { true })]
        public bool? symbols
        {
            get => this._symbols;
            set
            {
                if ((this._symbols != null))
                {
                    bool? oldValue = this._symbols;
                    bool? newValue = value;
                    // Old false and new null both give false from GetValueOrDefault but differ in
                    // HasValue, so null is stored.
                    if ((!(oldValue.GetValueOrDefault() == newValue.GetValueOrDefault() && oldValue.HasValue == newValue.HasValue))) { this._symbols = value; }
                }
                else { this._symbols = value; }
            }
        }
        public string _getValueField() { return this._valueField; }
        /// <summary>
        /// These accessors skip the property setters, so a write here bypasses their comparisons.
        /// </summary>
        public void _setValueField(string value) { this._valueField = value; }
        public AggregateValue _getKey() { return this._key; }
        public void _setKey(AggregateValue value) { this._key = value; }
        public bool? _getSymbols() { return this._symbols; }
        public void _setSymbols(bool? value) { this._symbols = value; }
        public SelectionNodeStyle(JsonElement? json = null, bool? mutate = null)
        : base(null, mutate)
        {
            this._valueField = null;
            this._key = null;
            this._symbols = null;
            if (json != null) { OptionHelper.LoadOptions<SelectionNodeStyle>(this, json, mutate); }
        }
    }
}
