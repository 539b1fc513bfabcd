/*
 * Runs a chart template through the report pipeline. One test calls the export program's entry
 * point with a folder holding an XML data set and expects a PDF. The others write a template to a
 * temporary folder and supply rows through the document's data source event. They then read the
 * laid-out chart's plots, series and data points.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using GrapeCity.ActiveReports;
using GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition;
using GrapeCity.ActiveReports.Document;
using Xunit;
using IChart = GrapeCity.ActiveReports.Core.ReportItems.Chart.RenderComponent.IChart;

namespace Tests.Part003
{
	/// <summary>
	/// A template's classic chart (Chart.rdlx: a column chart of Sum(Amount) per Name over the data set Rows) as the
	/// engine places it: read, converted to the chart definition, and evaluated over the rows of its data set.
	/// Drawing it stops in the chart's option validators (see the README), so the job is checked up to there.
	/// </summary>
	[Collection("Printer")]
	public class ChartExportTests
	{
		/// <summary>
		/// Resolved against the application base directory, so the template must be deployed with
		/// the test output.
		/// </summary>
		private static readonly string Template = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "Part003", "Chart.rdlx");

		/// <summary>
		/// Writes the template text to a fresh temporary folder and loads it as a page report. Its
		/// data source request is answered with a table of the given rows, with columns Name, Kind
		/// and Amount. The chart is the only item in the first laid-out page's body. The folder is
		/// deleted afterwards, even when layout throws.
		/// </summary>
		private static IChart LaidOutChart(string template, params (string Name, string Kind, decimal Amount)[] rows)
		{
			var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "chart-" + Guid.NewGuid().ToString("N"))).FullName;
			try
			{
				var path = Path.Combine(folder, "Chart.rdlx");
				File.WriteAllText(path, template);
				var document = new PageDocument(new PageReport(new FileInfo(path)));
				document.LocateDataSource += (sender, args) =>
				{
					var table = new DataTable();
					table.Columns.Add("Name", typeof(string));
					table.Columns.Add("Kind", typeof(string));
					table.Columns.Add("Amount", typeof(decimal));
					foreach (var row in rows)
						table.Rows.Add(row.Name, row.Kind, row.Amount);
					args.Data = table;
				};
				return (IChart)document.Layout[0].BodyArea.Children.Single().ReportItem;
			}
			finally
			{
				Directory.Delete(folder, true);
			}
		}

		[Fact]
		public void ATemplateWithAChartExportsFromTheProgramsStart()
		{
			var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "chart-" + Guid.NewGuid().ToString("N"))).FullName;
			try
			{
				// The table is named Rows, the data set of the template, and is written with its
				// schema so the column types can be read back.
				var table = new DataTable("Rows");
				table.Columns.Add("Name", typeof(string));
				table.Columns.Add("Amount", typeof(decimal));
				table.Rows.Add("North", 10m);
				table.Rows.Add("South", 40m);
				table.WriteXml(Path.Combine(folder, "Rows.xml"), XmlWriteMode.WriteSchema);
				var output = Path.Combine(folder, "chart.pdf");

				// The entry point gets "single", "pdf", the template, the output path and the data
				// folder. An exit code of 0 is expected, and the output must begin with the PDF
				// header.
				Assert.Equal(0, (int)typeof(ReportView.ExportService).Assembly.EntryPoint.Invoke(null, new object[] { new[] { "single", "pdf", Template, output, folder } }));
				Assert.StartsWith("%PDF", File.ReadAllText(output));
			}
			finally
			{
				Directory.Delete(folder, true);
			}
		}

		[Fact]
		public void AChartOfATemplateGivesAPointPerCategoryWithItsAggregate()
		{
			// South appears in two rows, 25 and 15, so its point sums to 40. Categories keep the
			// order in which they first appear.
			var chart = LaidOutChart(File.ReadAllText(Template), ("North", "A", 10), ("South", "A", 25), ("East", "A", 20), ("South", "B", 15), ("West", "B", 30));

			Assert.Equal("Sales", chart.Name);
			var plot = chart.Plots.Single();
			Assert.Equal(PlotType.Column, plot.Type);
			Assert.Equal(1, plot.SeriesCount);
			var points = plot.DataPointCollection.ToList();
			Assert.Equal(new object[] { "North", "South", "East", "West" }, points.Select(p => p.CategoryGroupInfo.InternalGroupingValue));
			Assert.Equal(new[] { 10m, 40m, 20m, 30m }, points.Select(p => Convert.ToDecimal(p.DataValues.Single())));
		}

		[Fact]
		public void SeriesGroupsSplitEachCategoryAndLeaveNoPointWhereTheyShareNoRow()
		{
			// This template also leaves its value axis out: the chart still converts, with a default one.
			var template = Regex.Replace(File.ReadAllText(Template), "<ValueAxis>.*</ValueAxis>", "").Replace("<CategoryAxis>",
				"<SeriesGroupings><SeriesGrouping><DynamicSeries><Grouping Name=\"ByKind\"><GroupExpressions><GroupExpression>=Fields!Kind.Value</GroupExpression></GroupExpressions></Grouping></DynamicSeries></SeriesGrouping></SeriesGroupings><CategoryAxis>");
			// Grouping series on Kind puts North and South in A, and South and West in B. Points
			// are indexed [series, category] over North, South and West. South has a point in both
			// series, while A has none for West and B has none for North.
			var plot = LaidOutChart(template, ("North", "A", 10), ("South", "A", 25), ("South", "B", 15), ("West", "B", 30)).Plots.Single();

			Assert.Equal(2, plot.SeriesCount);
			Assert.Equal(3, plot.CategoriesCount);
			Assert.Equal("A", plot.DataPointCollection[0, 1].SeriesGroupInfo.InternalGroupingValue);
			Assert.Equal(25m, Convert.ToDecimal(plot.DataPointCollection[0, 1].DataValues.Single()));
			Assert.Equal(15m, Convert.ToDecimal(plot.DataPointCollection[1, 1].DataValues.Single()));
			Assert.Null(plot.DataPointCollection[0, 2]);
			Assert.Null(plot.DataPointCollection[1, 0]);
		}
	}
}
