/*
 * Checks that the waterfall layout chains the display values of one series across its categories,
 * so each bar starts where the bar before it ends. A test subclass exposes the non-public
 * accumulation, and each point fake records the previous and current display values the layout
 * sets on it.
 */
using System.Collections.Generic;
using GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends;
using Xunit;

namespace Tests.Part003
{
	public class WaterfallLayoutTests
	{
		private class Layout : WaterfallLayout
		{
			public void Accumulate(List<ICartesianSeriesView> series) => AccumulateSeriesValues(series, "", "");
		}

		[Fact]
		public void EachCategoryStartsWhereTheCategoriesBeforeItEnd()
		{
			// One series with 5, 3 and 2 in categories 0, 1 and 2: the bars span 0..5, 5..8 and 8..10.
			var spans = new List<(double? previous, double? display)>();
			var points = new List<ICartesianPointView>();
			foreach (var (index, value) in new[] { (0.0, 5.0), (1.0, 3.0), (2.0, 2.0) })
			{
				// The slot index is taken before the slot is added, so each fake writes only to
				// its own entry in spans.
				var i = spans.Count;
				spans.Add((null, null));
				points.Add(ViewFake<ICartesianPointView>.Of((name, args) =>
				{
					if (name == "_getXValueIndex") return index;
					if (name == "_value") return value;
					if (name == "_setPreviousDisplayValue") spans[i] = ((double?)args[0], spans[i].display);
					if (name == "_setDisplayValue") spans[i] = (spans[i].previous, (double?)args[0]);
					// Reading the display value gives back what was recorded, current then
					// previous, so the layout can chain from the earlier categories.
					if (name == "_getDisplayValue") return new PreviousValue(spans[i].display, spans[i].previous);
					return null;
				}));
			}
			var series = ViewFake<ICartesianSeriesView>.Of((name, args) => name == "_filterPointViews" ? points : null);

			// Both string arguments are empty.
			new Layout().Accumulate(new List<ICartesianSeriesView> { series });

			Assert.Equal(new (double?, double?)[] { (0, 5), (5, 8), (8, 10) }, spans);
		}
	}
}
