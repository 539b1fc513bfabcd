using GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends;
using GrapeCity.Enterprise.Data.Expressions;
using Xunit;
using Classic = GrapeCity.ActiveReports.PageReportModel;
using Dv = GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition;

namespace Tests.Part003
{
	public class ChartConverterTests
	{
		private static Classic.Chart BarChart(Classic.ChartType type, Classic.ChartSubtype subtype)
		{
			var chart = new Classic.Chart { Name = "Chart1", Type = type, Subtype = subtype, DataSetName = "Sales" };
			var point = new Classic.ChartDataPoint();
			point.DataValues.Add(new Classic.DataValue { Value = ExpressionInfo.FromString("=Sum(Fields!Amount.Value)") });
			var series = new Classic.ChartSeries { Type = type, Subtype = subtype, ValueAxisName = "Primary" };
			series.DataPoints.Add(point);
			chart.ChartData.Add(series);
			var category = new Classic.CategoryGrouping();
			category.DynamicCategories.Grouping.GroupExpressions.Add(ExpressionInfo.FromString("=Fields!Region.Value"));
			chart.CategoryGroupings.Add(category);
			var valueAxis = new Classic.ChartAxis();
			valueAxis.Axis.Name = "Primary";
			chart.ChartValueAxes.Add(valueAxis);
			return chart;
		}

		[Fact]
		public void ClassicBarChartBecomesOneBarPlotWithItsValueAndCategoryGrouping()
		{
			var result = ChartConverter.Convert(BarChart(Classic.ChartType.Bar, Classic.ChartSubtype.Plain));

			var plot = Assert.Single(result.Plots);
			Assert.Equal(Dv.PlotType.Bar, plot.Type);
			Assert.Equal("Plot0", plot.Name);
			Assert.True(plot.Config.SwapAxes);
			Assert.Equal("=Sum(Fields!Amount.Value)", (string)Assert.Single(plot.DataSeries).Values[0].Value);
			var grouping = Assert.Single(plot.CategoryGroupings).Grouping;
			Assert.Equal("=Fields!Region.Value", (string)grouping.GroupExpressions[0]);
			Assert.Equal(2, result.PlotArea.Axes.Count);
			Assert.Equal(new[] { "Plot0" }, result.PlotArea.Axes[1].Plots);
		}
	}
}
