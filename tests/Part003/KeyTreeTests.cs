/*
 * Checks that keys inserted as lists of levels share their common outer node, and that a
 * post-order walk visits each leaf, then their shared parent, then the root, with each node's
 * depth.
 */
using System.Collections.Generic;
using GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends;
using Xunit;

namespace Tests.Part003
{
	public class KeyTreeTests
	{
		[Fact]
		public void MultiLevelKeysShareTheirOuterNode()
		{
			var tree = new KeyTree();
			tree._insert(0, new List<AggregateValue> { "2024", "Q1" });
			tree._insert(1, new List<AggregateValue> { "2024", "Q2" });
			var visited = new List<string>();
			tree._traversePostOrder((node, depth) => visited.Add(depth + ":" + string.Join("/", node.Keys)));
			Assert.Equal(new List<string> { "2:2024/Q1", "2:2024/Q2", "1:2024", "0:" }, visited);
		}
	}
}
