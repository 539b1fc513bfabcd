/*
 * Checks that laying out a symbol point again, after its location source has moved, puts the
 * symbol where a fresh point laid out at the new spot would put it. A test subclass takes its
 * location from a settable X and gives a fixed symbol size, and fake series and plot views answer
 * the plot lookups.
 */
using GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends;
using Xunit;

namespace Tests.Part003
{
	public class SymbolPointTests
	{
		/// <summary>A symbol point whose location is the test's x, with symbols of size 2.</summary>
		private class LocatedPoint : SymbolPoint<IParallelSeriesView, IParallelPointDataModel>
		{
			public double X;

			public LocatedPoint(IParallelSeriesView series) : base(series, null, null, null) { }

			/// <summary>
			/// Layout reads the location from here, so changing X changes where the next layout
			/// puts the point.
			/// </summary>
			protected override IPoint CreateLocation() => new Point2D(X, 0);

			public override double _getStyleSymbolSize() => 2;
		}

		[Fact]
		public void ALayoutAfterTheLocationMovedPlacesTheSymbolAtTheNewLocation()
		{
			var definition = ViewFake<IPlotDefinition2>.Of((name, args) => null);
			var plot = ViewFake<IParallelPlotView>.Of((name, args) => name == "_getDefinition" ? definition : null);
			var series = ViewFake<IParallelSeriesView>.Of((name, args) => name == "_getPlotView" || name == "_getParallelPlotView" ? plot : null);
			var point = new LocatedPoint(series) { X = 10 };
			point._layout(null, null);
			Assert.Equal(10, point._getX().Value, 6);

			point.X = 20;
			point._layout(null, null);
			// A fresh point laid out once at 20 gives the rectangle to compare with, so the test
			// does not depend on how the rectangle is sized around the location.
			var fresh = new LocatedPoint(series) { X = 20 };
			fresh._layout(null, null);

			Assert.Equal(fresh._getRectangle().center.X, point._getRectangle().center.X, 6);
			Assert.Equal(20, point._getLocation().X, 6);
		}
	}
}
