/*
 * Checks that a series view turns a value into an open-high-low-close point when the group's y
 * value definition is a transaction field, taking each of the four given values as a price. The
 * view is made without running its constructor, and the plot definition field on its base type is
 * set by reflection, so the encodings lookups reach a fake.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;
using GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends;
using Xunit;

namespace Tests.Part003
{
	public class SeriesViewATests
	{
		[Fact]
		public void ATransactionValueBecomesAPointWithThatValueAsEachPrice()
		{
			// The plot is made without its data source, which only its queries need.
			var encodings = ViewFake<IEncodingsDefinitionSource>.Of((name, args) => null);
			var definition = ViewFake<ICartesianPlotDefinition>.Of((name, args) => name == "get__encodingsDefinition" ? encodings : null);
			var plot = (SeriesViewA)FormatterServices.GetUninitializedObject(typeof(SeriesViewA));
			typeof(ChartSeriesBase).GetField("plotDefinition", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(plot, definition);
			var transaction = ViewFake<ITransactionFieldDefinition>.Of((name, args) => null);
			var group = ViewFake<ICartesianGroupDataModel>.Of((name, args) => name == "_yValueDefinition" ? transaction : null);
			var price = new DataValueItem(new AggregateValue(7.0, "number"));

			// CreatePoint is not public; it gets the group, null, the category value Mon, four
			// copies of the price 7 and two nulls.
			var point = typeof(SeriesViewA).GetMethod("CreatePoint", BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(plot, new object[] { group, null, new DataValueItem(new AggregateValue("Mon", "string")), new List<IDimensionValue> { price, price, price, price }, null, null });

			// With all four prices at 7, the close value is 7.
			Assert.Equal(7, Assert.IsType<OhlcPoint>(point)._getClose());
		}
	}
}
