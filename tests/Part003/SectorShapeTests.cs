using System;
using GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends;
using Xunit;

namespace Tests.Part003
{
	public class SectorShapeTests
	{
		[Fact]
		public void ASectorStartingAtANegativeAngleHoldsThePointsOfItsSweep()
		{
			// The right half of a circle of radius 10: from -90° to 90°.
			var sector = new SectorShape(new Point2D(0, 0), 10, 0, -Math.PI / 2, Math.PI);
			Assert.True(sector._contains(new Point2D(5, 1)));
			Assert.True(sector._contains(new Point2D(5, -1)));
			Assert.False(sector._contains(new Point2D(-5, -1)));
		}
	}
}
