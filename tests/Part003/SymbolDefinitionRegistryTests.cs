/*
 * Checks that a registry built from one data item, which names a star shape for the value North,
 * returns the star symbol definition when asked for North. The item's type is cast from 1, and the
 * star definition is a fake that answers only its symbol type.
 */
using System.Collections.Generic;
using GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends;
using GrapeCity.DataVisualization.Options;
using Xunit;

namespace Tests.Part003
{
	public class SymbolDefinitionRegistryTests
	{
		[Fact]
		public void ADataItemsShapeIsFoundByItsValue()
		{
			var star = ViewFake<ISymbolDefinition>.Of((name, args) => name == "get_SymbolType" ? "star" : null);
			var item = new SymbolItemOptions(null, false) { type = (SymbolItemType)1, data = "North", shape = new NamedContentItem(null, false) { name = "star" } };

			var registry = new SymbolDefinitionRegistry(new List<ChartDataItem> { item }, new List<ISymbolDefinition> { star }, null);

			Assert.Same(star, registry.getSymbolDefinitionWithValue("North"));
		}
	}
}
