using System.Drawing;
using System.Windows.Forms;
using GrapeCity.ActiveReports.Chart;
using GrapeCity.ActiveReports.Chart.Win.Designer;
using GrapeCity.ActiveReports.Chart.Win.Wizard;
using Xunit;

namespace Tests.Part013
{
	/// <summary>The chart wizard opens windows: CI runs these tests under xvfb-run.</summary>
	public class ChartWizardTests
	{
		private static SharpGraph TwoSeriesChart()
		{
			var chart = new SharpGraph(null);
			var area = new ChartArea { Name = "Area1" };
			chart.ChartAreas.Add(area);
			var legend = new Legend { Name = "Legend1" };
			chart.Legends.Add(legend);
			chart.Titles.Add(new Title { Name = "Title1", Text = "Sales" });
			var line = new Series { Name = "North", Type = ChartType.Line, Color = Color.Red, Legend = legend, ChartArea = area };
			var bars = new Series { Name = "South", Type = ChartType.Bar2D, Color = Color.Blue, Legend = legend, ChartArea = area };
			string[] quarters = { "Q1", "Q2", "Q3", "Q4" };
			double[] north = { 3, 7, 4, 9 };
			double[] south = { 5, 2, 6, 1 };
			for (int i = 0; i < quarters.Length; i++)
			{
				line.Points.Add(new DataPoint(quarters[i], new[] { north[i] }));
				bars.Points.Add(new DataPoint(quarters[i], new[] { south[i] }));
			}
			chart.Series.Add(bars);
			chart.Series.Add(line);
			return chart;
		}

		private static T Find<T>(Control page, string name) where T : Control
		{
			return (T)page.Controls.Find(name, true)[0];
		}

		[Fact]
		public void TitleEditedInTheWizardReachesTheChartOnFinishOnly()
		{
			var chart = TwoSeriesChart();
			using (var wizard = new WizardForm(chart, null))
			{
				wizard.Show();
				Application.DoEvents();
				var page = Assert.IsType<WizardTitlesPage>(wizard.CurrentPage);
				wizard.NextPage();
				wizard.PreviousPage();
				Assert.Same(page, wizard.CurrentPage);

				Find<CollectionEditor>(page, "collectionEditor").SelectedItem = wizard.PreviewControl.Titles[0];
				Find<TextBox>(page, "textBoxTitle").Text = "Revenue";
				Assert.Equal("Revenue", wizard.PreviewControl.Titles[0].Text);
				Assert.Equal("Sales", chart.Titles[0].Text);

				wizard.Finish();
				Assert.Equal(DialogResult.OK, wizard.DialogResult);
			}
			Assert.Equal("Revenue", chart.Titles[0].Text);
			Assert.Equal(2, chart.Series.Count);
			Assert.Equal(4, chart.Series[1].Points.Count);
		}

		[Fact]
		public void TitleAddedInTheWizardIsNumberedAfterTheExistingOnes()
		{
			var chart = TwoSeriesChart();
			using (var wizard = new WizardForm(chart, null))
			{
				var editor = Find<CollectionEditor>(wizard.CurrentPage, "collectionEditor");
				editor.AddItem();
				var added = Assert.IsType<Title>(editor.SelectedItem);
				Assert.Equal("Title 2", added.Name);
				Assert.Equal(2, wizard.PreviewControl.Titles.Count);
				wizard.Finish();
			}
			Assert.Equal(2, chart.Titles.Count);
			Assert.Equal("Title 2", chart.Titles[1].Text);
		}
	}
}
