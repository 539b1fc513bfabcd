/*
 * Checks the polygon centroid on the triangle (0,0), (6,0), (0,6), whose corners average to (2,2),
 * to nine decimal places.
 */
using System.Collections.Generic;
using GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends;
using Xunit;

namespace Tests.Part003
{
	public class PolygonHelperTests
	{
		[Fact]
		public void TheCentroidOfATriangleIsTheMeanOfItsCorners()
		{
			var centroid = PolygonHelper.Centroid(new List<double> { 0, 6, 0 }, new List<double> { 0, 0, 6 });
			Assert.Equal(2, centroid.X, 9);
			Assert.Equal(2, centroid.Y, 9);
		}
	}
}
