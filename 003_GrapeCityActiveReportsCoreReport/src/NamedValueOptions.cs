/*
 * Pairs a validated name with an untyped value, both null by default, and loads them from an
 * optional JSON element after those defaults are set.
 */
using System.Text.Json;
using GrapeCity.DataVisualization.Options;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class NamedValueOptions : OptionBase, PropertyDefinition, IChartOption
    {
        private string _name;
        private object _value;
        [ValueConverter(typeof(StringConverter), new object[] { true })]
        [Validator(typeof(StringValidator), new object[] { true, true, true })]
        public string name
        {
            get => _name;
            // The name is passed through a StringValidator built with three true arguments, and
            // whatever it returns is stored.
            set { value = new StringValidator(true, true, true).validate(value, "name", this); if ( _name != value) { _name = value; } }
        }
        public object value
        {
            get => _value;
            // Both operands are typed object, so != compares references; two separately boxed
            // equal numbers count as different and trigger a reassignment, which has no further
            // effect here.
            set { if ( _value != value) { _value = value; } }
        }
        public NamedValueOptions(JsonElement? element = default, bool? strictMode = default) : base(default(JsonElement?), strictMode)
        {
            _name = null;
            _value = null;
            if ( element.HasValue) { OptionHelper.LoadOptions<NamedValueOptions>(this, element, strictMode); }
        }
    }
}
