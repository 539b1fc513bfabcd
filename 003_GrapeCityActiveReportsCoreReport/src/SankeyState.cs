/*
 * Sankey plot settings made of a node config and a flow config. The constructor and setter keep
 * flow non-null, while node may stay null.
 */
using System.Text.Json;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class SankeyState : PlotOption, SankeyConfig, PlotConfigOption, IChartOption
    {
        private SankeyNodeConfig _node;
        private ISankeyFlow _flow;

        [ValueConverter(typeof(ObjectConverter), new object[] { false, "_SankeyNodeOption" })]
        public SankeyNodeConfig node
        {
            get => this._node;
            set
            {
                if (!object.ReferenceEquals(this._node, value)) { this._node = value; }
            }
        }
        [ValueConverter(typeof(ObjectConverter), new object[] { false, "_SankeyFlowOption" })]
        public ISankeyFlow flow
        {
            get => this._flow;
            set
            {
                // When a flow is currently set, a null assignment becomes a new default
                // SankeyFlow. Through this class, reading flow therefore never yields null.
                if (!object.ReferenceEquals(this._flow, value)) { if ((value == null)) { value = new SankeyFlow(null, null); } this._flow = value; }
            }
        }
        public SankeyState(JsonElement? json = null, bool? mutate = null)
        : base(null, mutate)
        {
            this._node = null;
            this._flow = new SankeyFlow(null, null);
            if (json != null) { OptionHelper.LoadOptions<SankeyState>(this, json, mutate); }
        }
        public override IInterfaceQuery queryInterface(string name)
        {
            // Answers for the name "SankeyState" itself and passes every other name to the base
            // lookup.
            if (name == "SankeyState") { return this; }
            return base.queryInterface(name);
        }
    }
}
