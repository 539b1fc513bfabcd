/*
 * Holds a target element name and a list of property definitions, which can be filled from an
 * optional JSON element. The constructor first leaves targetElement null and properties as an
 * empty list. It then hands the element to OptionHelper.LoadOptions, so loaded values replace
 * those defaults.
 */
using System.Collections.Generic;
using System.Text.Json;
using GrapeCity.DataVisualization.Options;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class ActionRuleOptions : OptionBase, ActionDefinition, IChartOption
    {
        private string _targetElement;
        private List<PropertyDefinition> _properties;
        [ValueConverter(typeof(StringConverter), new object[] { true })]
        public string targetElement
        {
            get => _targetElement;
            set { if ( _targetElement != value) { _targetElement = value; } }
        }
        [ValueConverter(typeof(ItemListJsonConverter), new object[] { false, "_RuleActionPropertyOption" })]
        public List<PropertyDefinition> properties
        {
            get => _properties;
            // Assigning null stores a fresh empty list instead, so with the constructor default
            // the getter does not hand out null; any other list reference that differs is stored
            // as given.
            set { if ( value == null) { _properties = new List<PropertyDefinition>(); return; } if ( properties == null|| _properties != value) { _properties = value; } }
        }
        public ActionRuleOptions(JsonElement? element = default, bool? strictMode = default) : base(default(JsonElement?), strictMode)
        {
            _targetElement = null;
            _properties = new List<PropertyDefinition>();
            // The base received no element, so loading happens only here, after the defaults above
            // exist.
            if ( element.HasValue) { OptionHelper.LoadOptions<ActionRuleOptions>(this, element, strictMode); }
        }
    }
}
