/*
 * Checks conversion of a classic chart model into the chart definition. A helper builds one-series
 * charts with a summed value, a Region category grouping and a value axis. Plots are named Plot0,
 * Plot1 in series order, and each series' own type and subtype decide its plot type. Pie-like
 * plots drop category groupings, and axis scales follow the subtype and the category axis's Scalar
 * flag.
 */
using System.Linq;
using GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends;
using GrapeCity.Enterprise.Data.Expressions;
using Xunit;
using Classic = GrapeCity.ActiveReports.PageReportModel;
using Dv = GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition;

namespace Tests.Part003
{
	public class ChartConverterTests
	{
		/// <summary>
		/// The series repeats the chart's type and subtype, so a test that later changes only the
		/// chart type leaves the series to decide the plot. Its ValueAxisName matches the name of
		/// the single axis added below.
		/// </summary>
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
			// Classic bars are horizontal, so the converted plot swaps its axes.
			Assert.True(plot.Config.SwapAxes);
			Assert.Equal("=Sum(Fields!Amount.Value)", (string)Assert.Single(plot.DataSeries).Values[0].Value);
			var grouping = Assert.Single(plot.CategoryGroupings).Grouping;
			Assert.Equal("=Fields!Region.Value", (string)grouping.GroupExpressions[0]);
			// Index 0 is the category axis and index 1 the value axis, which lists the plots drawn
			// against it.
			Assert.Equal(2, result.PlotArea.Axes.Count);
			Assert.Equal(new[] { "Plot0" }, result.PlotArea.Axes[1].Plots);
		}

		[Theory]
		[InlineData(Classic.ChartType.Column, Classic.ChartSubtype.Plain, Dv.PlotType.Column, 1)]
		[InlineData(Classic.ChartType.Doughnut, Classic.ChartSubtype.Plain, Dv.PlotType.Pie, 0)]
		[InlineData(Classic.ChartType.Radar, Classic.ChartSubtype.Stacked, Dv.PlotType.RadarArea, 1)]
		[InlineData(Classic.ChartType.Stock, Classic.ChartSubtype.Candlestick, Dv.PlotType.Candlestick, 1)]
		public void SeriesTypeAndSubtypeOfACombinedChartGiveThePlotTypeAndPiesTakeNoCategories(Classic.ChartType type, Classic.ChartSubtype subtype, Dv.PlotType plotType, int categoryGroupings)
		{
			var chart = BarChart(type, subtype);
			// Setting the chart type to Line shows that the plot type comes from the series type
			// and subtype, not from the chart.
			chart.Type = Classic.ChartType.Line;
			var plot = ChartConverter.Convert(chart).Plots[0];

			Assert.Equal(plotType, plot.Type);
			Assert.Equal(categoryGroupings, plot.CategoryGroupings.Count);
		}

		[Fact]
		public void DoughnutSlicesFillTheirBandAroundAHalfRadiusHole()
		{
			var plot = ChartConverter.Convert(BarChart(Classic.ChartType.Doughnut, Classic.ChartSubtype.Plain)).Plots[0];

			// A bar width of 1 lets the slices fill the ring band with no gap, and an inner radius
			// of 0.5 leaves a hole half the radius.
			Assert.Equal(1, plot.Config.Bar.Width);
			Assert.Equal(0.5, plot.Config.InnerRadius);
		}

		[Fact]
		public void StackedTo100PercentGivesAPercentageValueAxis()
		{
			var axes = ChartConverter.Convert(BarChart(Classic.ChartType.Column, Classic.ChartSubtype.Stacked100)).PlotArea.Axes;

			Assert.Equal(Dv.ValueScaleType.Percentage, axes[1].Scale);
			// The value axis gets a percent format with no decimals, while the category axis keeps
			// a non-percentage scale.
			Assert.Equal("p0", (string)axes[1].Format);
			Assert.NotEqual(Dv.ValueScaleType.Percentage, axes[0].Scale);
		}

		[Fact]
		public void ACategoryAxisIsOrdinalUnlessItIsScalar()
		{
			var chart = BarChart(Classic.ChartType.Column, Classic.ChartSubtype.Plain);
			Assert.Equal(Dv.ValueScaleType.Ordinal, ChartConverter.Convert(chart).PlotArea.Axes[0].Scale);

			// Marking the category axis scalar switches it from an ordinal to a linear scale.
			chart.CategoryAxis.Axis.Scalar = true;
			Assert.Equal(Dv.ValueScaleType.Linear, ChartConverter.Convert(chart).PlotArea.Axes[0].Scale);
		}

		[Fact]
		public void ClassicLegendGoesToTheColorShapeAndSizeLegendsOfEveryPlot()
		{
			var chart = BarChart(Classic.ChartType.Column, Classic.ChartSubtype.Plain);
			// Adding the same series a second time yields Plot1, so the legend settings are
			// checked on more than one plot.
			chart.ChartData.Add(chart.ChartData[0]);
			// Row layout maps to horizontal orientation, and BottomCenter maps to the Bottom
			// position on each plot's color, shape and size legends.
			chart.Legend = new Classic.Legend { Visible = true, Layout = Classic.LegendLayout.Row, Position = Classic.LegendPosition.BottomCenter };

			var plots = ChartConverter.Convert(chart).Plots;

			Assert.Equal(new[] { "Plot0", "Plot1" }, plots.Select(p => p.Name));
			foreach (Dv.LegendSeries legend in plots.SelectMany(p => new Dv.LegendSeries[] { p.ColorSeries, p.ShapeSeries, p.SizeSeries }))
			{
				Assert.False(legend.Hidden);
				Assert.Equal(Dv.Orientation.Horizontal, legend.Orientation);
				Assert.Equal(Dv.Position.Bottom, legend.Position);
			}
		}
	}
}
