using System.Collections.Generic;
using GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends;
using Xunit;

namespace Tests.Part003
{
	public class ChartStatisticsTests
	{
		[Fact]
		public void ExclusivePercentileReachesTheLargestValueAtTheTopRank()
		{
			// With three values the ranks 1/4 … 3/4 are valid; 3/4 lands on the last value.
			Assert.Equal(3, ChartStatistics.PercentileEXC(new List<double?> { 3, 1, 2 }, 0.75));
			Assert.Null(ChartStatistics.PercentileEXC(new List<double?> { 3, 1, 2 }, 0.9));
		}

		[Fact]
		public void SumOfValuesThatAreNoNumbersIsZero()
		{
			Assert.Equal(0, ChartStatistics.Sum(new List<double?> { double.NaN }));
		}
	}
}
