/*
 * Checks that the Sankey layouter orders the flows entering a node by the positions of their
 * source nodes, whatever the order of the node's incoming flow list. Nodes and flows are proxy
 * fakes that keep what the layouter writes: a node keeps the rectangle it is laid out in, and a
 * flow keeps every value set on it. The plot fake lists the nodes, the flows, the two sources, the
 * one target, a 100 by 100 rectangle and a definition giving node width and gap.
 */
using System.Collections.Generic;
using GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends;
using Xunit;

namespace Tests.Part003
{
	public class SankeyLayouterTests
	{
		/// <summary>
		/// The incoming and outgoing lists passed in are the ones the node returns, so Flow can add
		/// to them after the node is made.
		/// </summary>
		private static ISankeyXyNodeView Node(double weight, List<ISankeyXyFlowView> incomes, List<ISankeyXyFlowView> outcomes)
		{
			IRectangle bounds = null;
			ISankeyXyNodeView node = null;
			node = ViewFake<ISankeyXyNodeView>.Of((name, args) =>
			{
				// Only the three-argument layout call is recorded; its second argument is the
				// node's rectangle, returned later from _getRectangle.
				if (name == "_layout" && args.Length == 3) bounds = (IRectangle)args[1];
				// Equals compares by reference to the node itself, so list lookups and comparisons
				// of fakes find the right node.
				return name == "get__incomes" ? incomes : name == "get__outcomes" ? outcomes : name == "_weight" ? weight : name == "_getRectangle" ? bounds
					: name == "Equals" ? (object)ReferenceEquals(node, args[0]) : null;
			});
			return node;
		}

		/// <summary>
		/// Each _set call stores its value under the rest of the member name, and the matching _get
		/// call reads it back, so positions the layouter sets can be asserted; the shown weight is
		/// always 1.
		/// </summary>
		private static ISankeyXyFlowView Flow(ISankeyXyNodeView source, ISankeyXyNodeView target)
		{
			var values = new Dictionary<string, object>();
			var flow = ViewFake<ISankeyXyFlowView>.Of((name, args) =>
			{
				if (name.StartsWith("_set")) values[name.Substring(4)] = args[0];
				return name == "get__source" ? source : name == "get__target" ? target : name == "_getShowWeight" ? 1.0
					: name.StartsWith("_get") && values.TryGetValue(name.Substring(4), out var value) ? value : null;
			});
			// Registering the flow on both ends keeps the node lists in step with the plot's flow
			// list.
			source._outcomes.Add(flow);
			target._incomes.Add(flow);
			return flow;
		}

		[Fact]
		public void TwoFlowsIntoANodeMeetItInTheOrderOfTheirSources()
		{
			// Top above bottom on the left; the target on the right lists the bottom source's flow first.
			var top = Node(1, new List<ISankeyXyFlowView>(), new List<ISankeyXyFlowView>());
			var bottom = Node(1, new List<ISankeyXyFlowView>(), new List<ISankeyXyFlowView>());
			var target = Node(2, new List<ISankeyXyFlowView>(), new List<ISankeyXyFlowView>());
			var fromBottom = Flow(bottom, target);
			var fromTop = Flow(top, target);
			// Node width and node gap are both 10.
			var definition = ViewFake<ISankeyXyPlotDefinition>.Of((name, args) => name == "get__nodeWidth" || name == "get__nodeGap" ? (object)10.0 : null);
			var plot = ViewFake<ISankeyXyPlotView>.Of((name, args) =>
				name == "get__nodeViews" ? new List<ISankeyXyNodeView> { top, bottom, target }
				: name == "get__flowViews" ? new List<ISankeyXyFlowView> { fromBottom, fromTop }
				: name == "_getSourceNodeViews" ? new List<ISankeyXyNodeView> { top, bottom }
				: name == "_getTargetNodeViews" ? new List<ISankeyXyNodeView> { target }
				: name == "_rectangle" ? new Rectangle(0, 0, 100, 100)
				: name == "_getSankeyXyPlotDefinition" ? (object)definition : null);

			// Only the plot is passed; the first two arguments are null.
			SankeyLayouter._defaultLayouter._layout(null, null, plot);

			// The flow from the upper source ends at a smaller Y on the target than the flow from
			// the lower source, though the target's incoming list has the lower source's flow
			// first.
			Assert.True(fromTop._getEnd().Y < fromBottom._getEnd().Y);
		}
	}
}
