/*
 * Holds one chart rule as a condition string, a type string and a list of actions. The constructor
 * starts with null strings and an empty list. Only when a JSON element is given does it pass
 * itself to OptionHelper.LoadOptions, and that happens after those defaults are set.
 */
using System.Collections.Generic;
using System.Text.Json;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class ChartRuleDefinition : OptionBase, OverlayRule, IChartOption
    {
        private string _condition;
        private string _type;
        private List<ActionDefinition> _actions;

        [ValueConverter(typeof(StringConverter), new object[] { true })]
        public string condition
        {
            get => this._condition;
            set
            {
                if (this._condition != value) { this._condition = value; }
            }
        }
        [ValueConverter(typeof(StringConverter), new object[] { true })]
        public string type
        {
            get => this._type;
            set
            {
                if (this._type != value) { this._type = value; }
            }
        }
        [ValueConverter(typeof(ItemListJsonConverter), new object[] { false, "_RuleActionOption" })]
        public List<ActionDefinition> actions
        {
            get => this._actions;
            // A null assignment is replaced by a fresh empty list, so through this setter and the
            // constructor actions never becomes null. A different non-null list is stored as the
            // same reference that was passed in.
            set { if ((value != null)) { if (!object.ReferenceEquals(this._actions, value)) { this._actions = value; } } else { this._actions = new List<ActionDefinition>(); } }
        }
        public ChartRuleDefinition(JsonElement? json = null, bool? mutate = null)
        : base(null, mutate)
        {
            this._condition = null;
            this._type = null;
            this._actions = new List<ActionDefinition>();
            if (json != null) { OptionHelper.LoadOptions<ChartRuleDefinition>(this, json, mutate); }
        }
    }
}
