/*
 * Holds a data field's name and label, loaded from JSON by OptionHelper when an element is given.
 * The attributes name a string converter for each property, with a different flag for field than
 * for label.
 */
using System.Text.Json;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    // The option of a data field: the field's name and its label.
    internal class DataField : OptionBase, IFieldLabel, IChartOption
    {
        private string _field;
        private string _label;

        [ValueConverter(typeof(StringConverter), new object[] { false })]
        public string field
        {
            get => _field;
            set { if (_field != value) { _field = value; } }
        }

        [ValueConverter(typeof(StringConverter), new object[] { true })]
        public string label
        {
            get => _label;
            set { if (_label != value) { _label = value; } }
        }

        public DataField(JsonElement? json = null, bool? strictMode = null) : base(null, strictMode)
        {
            // Without JSON both properties stay null.
            if (json != null) { OptionHelper.LoadOptions<DataField>(this, json, strictMode); }
        }
    }
}
