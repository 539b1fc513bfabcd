/*
 * Checks that the default title sorting policy orders legend item views by title in reverse when
 * the legend option's sort order is descending: titles b, c and a come back as c, b and a. The
 * item views are fakes that answer only their title, and the option fake answers only its sort
 * order.
 */
using System.Collections.Generic;
using System.Linq;
using GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends;
using GrapeCity.DataVisualization.Options;
using Xunit;

namespace Tests.Part003
{
	public class TitleSortingPolicyTests
	{
		[Fact]
		public void ADescendingLegendListsItsItemsByTitleFromLastToFirst()
		{
			var items = new[] { "b", "c", "a" }.Select(title => ViewFake<ILegendItemView>.Of((name, args) => name == "get_title" ? title : null)).ToList();
			var options = ViewFake<LegendOption3>.Of((name, args) => name == "get_sortOrder" ? (object)SortOrder.Descending : null);

			List<ILegendItemView> sorted = TitleSortingPolicy._defaultLegendItemSortingPolicy.Sort(null, items, options);

			Assert.Equal(new[] { "c", "b", "a" }, sorted.Select(item => item.title));
		}
	}
}
