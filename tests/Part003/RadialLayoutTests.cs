/*
 * Checks that a radial layout's view filter, reached through a test subclass, returns the very
 * coordinate system view it is given.
 */
using GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends;
using Xunit;

namespace Tests.Part003
{
	public class RadialLayoutTests
	{
		private class RadialFilter : RadialLayout
		{
			public RadialFilter() : base(1) { }

			public IRadialAxisTraversal Take(ICoordinateSystemView view) => FilterView(view);
		}

		[Fact]
		public void ARadialCoordinateSystemIsTakenForRadialLayout()
		{
			var view = new CoordinateSystemView(null, null);
			Assert.Same(view, new RadialFilter().Take(view));
		}
	}
}
