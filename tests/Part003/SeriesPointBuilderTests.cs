/*
 * Checks that preparing a series point builder against a plot area adds a single legend item for a
 * series and maps that item's key to all of the series' point views. The fakes nest as plot area,
 * plot view, group, series and points, and each traversal call is answered by invoking the
 * callback it is given. The legend's point collection is built over a legend fake with no labels.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends;
using Xunit;

namespace Tests.Part003
{
	public class SeriesPointBuilderTests
	{
		[Fact]
		public void EachPointOfASeriesIsMappedToItsLegendEntryOnce()
		{
			var descriptor = ViewFake<ILegendDescriptor>.Of((name, args) => null);
			var source = ViewFake<ILegend>.Of((name, args) => name == "get__labels" ? new List<string>() : name == "_getDefinition" ? descriptor : null);
			var legend = new PointCollection(source, source);
			var symbols = ViewFake<ILegendSymbolViewBuilder>.Of((name, args) => null);
			var definition = ViewFake<ICartesianPlotDefinition>.Of((name, args) => name == "get__legendSymbolViewBuilder" ? symbols : null);
			var encoded = ViewFake<IValueEncodedLegend>.Of((name, args) => name == "_getPlotDefinition" ? definition : null);
			var points = new List<ICartesianPointView> { ViewFake<ICartesianPointView>.Of((name, args) => null), ViewFake<ICartesianPointView>.Of((name, args) => null) };
			var series = ViewFake<ICartesianSeriesView>.Of((name, args) => name == "get_valueDefinition" ? "Sales" : name == "_getCartesianPointViews" ? points : null);
			// The callback comes as the first argument and is called once with the series and
			// null, so the traversal visits exactly that one series.
			var group = ViewFake<ICartesianGroupView>.Of((name, args) => name == "_traverseCartesianSeriesView" ? ((Delegate)args[0]).DynamicInvoke(series, null) : null);
			var plotView = ViewFake<ICartesianPlotView>.Of((name, args) => name == "_getDefinition" ? definition : name == "_traverseCartesianGroupView" ? ((Delegate)args[0]).DynamicInvoke(group, null) : null);
			var plotArea = ViewFake<IPlotView2>.Of((name, args) => name == "_getPlotViews" ? new List<IPlotViewBase> { plotView } : null);

			// Prepare is not public, so it is called by reflection on a builder that holds the
			// legend and the one encoded legend.
			typeof(SeriesPointBuilder).GetMethod("Prepare", BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(new SeriesPointBuilder(legend, new List<IValueEncodedLegend> { encoded }), new object[] { plotArea });

			// One series gives one legend item, even though it has two points.
			Assert.Single(legend.__items);
			// The key is built from the series' value definition Sales and null, and maps to the
			// same two point views in the same order.
			Assert.Equal(points, legend._dataPointKeysMap._get(LegendItemKey._generateKey("Sales", null)));
		}
	}
}
