/*
 * Checks that a legend layout's height grows by the height of each row appended to it: rows of 10
 * and 20 give 30.
 */
using GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends;
using GrapeCity.DataVisualization.Options;
using Xunit;

namespace Tests.Part003
{
	public class LegendLayoutTests
	{
		[Fact]
		public void AppendedRowsAddUpToTheLayoutsHeight()
		{
			var layout = new LegendLayout(true, Position.None);
			layout.AppendItem(new LayoutRow(layout) { height = 10 });
			layout.AppendItem(new LayoutRow(layout) { height = 20 });
			Assert.Equal(30, layout.height);
		}
	}
}
