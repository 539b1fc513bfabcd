using System.Runtime.Serialization;
using GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends;
using Xunit;

namespace Tests.Part003
{
	public class OhlcSeriesTests
	{
		[Fact]
		public void APointWithNoOpenValueIsStillHitOnItsCloseTick()
		{
			// The open value is missing, so the open tick has no hit region. The point is made
			// without its series, which only its layout needs.
			var point = (OhlcSeries)FormatterServices.GetUninitializedObject(typeof(OhlcSeries));
			point._setHighLowStart(new Point2D(0, 0));
			point._setHighLowEnd(new Point2D(0, 300));
			point._setCloseStart(new Point2D(0, 150));
			point._setCloseEnd(new Point2D(500, 150));
			point._refresh();
			Assert.True(point._contains(new Point2D(400, 140)));
		}
	}
}
