using System.Data;
using System.Drawing;
using System.Linq;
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
				Assert.IsType<WizardChartSeriesPage>(wizard.CurrentPage);
				wizard.NextPage();
				var page = Assert.IsType<WizardTitlesPage>(wizard.CurrentPage);
				wizard.PreviousPage();
				wizard.NextPage();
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
		public void PreviewRedrawsOnceAfterATitleIsEdited()
		{
			using (var wizard = new WizardForm(TwoSeriesChart(), null))
			{
				wizard.Show();
				wizard.NextPage();
				Find<CollectionEditor>(wizard.CurrentPage, "collectionEditor").SelectedItem = wizard.PreviewControl.Titles[0];
				Application.DoEvents();
				var invalidated = 0;
				wizard.PreviewControl.Invalidated += (sender, e) => invalidated++;

				Find<TextBox>(wizard.CurrentPage, "textBoxTitle").Text = "Revenue";
				Assert.True(invalidated > 0);
				// Drawing the chart changes nothing in it, so the repaint asks for no other.
				invalidated = 0;
				Application.DoEvents();
				Application.DoEvents();
				Assert.Equal(0, invalidated);
			}
		}

		[Fact]
		public void TitleAddedInTheWizardIsNumberedAfterTheExistingOnes()
		{
			var chart = TwoSeriesChart();
			using (var wizard = new WizardForm(chart, null))
			{
				wizard.NextPage();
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
	
		[Fact]
		public void ChartTypeChosenInTheSeriesPageReachesTheChart()
		{
			var chart = TwoSeriesChart();
			using (var wizard = new WizardForm(chart, null))
			{
				var page = Assert.IsType<WizardChartSeriesPage>(wizard.CurrentPage);
				Find<CollectionEditor>(page, "seriesColEdit").SelectedItem = wizard.PreviewControl.Series[1];
				var types = Find<ComboBox>(page, "cboSeriesChartType");
				types.SelectedItem = types.Items.Cast<ChartTypeDesc>().Single(t => t.Type == WizardChartType.BarFlat);
				Assert.Equal(ChartType.Bar, wizard.PreviewControl.Series[1].Type);
				Assert.Equal(ChartType.Line, chart.Series[1].Type);
				wizard.Finish();
			}
			Assert.Equal(ChartType.Bar, chart.Series[1].Type);
			Assert.Equal(BarType.Bar, chart.Series[1].Properties[CustomPropertyType.BarType.ToString()]);
			Assert.Equal(4, chart.Series[1].Points.Count);
		}

		[Fact]
		public void PointEditedInTheSeriesPageGridReachesTheSeries()
		{
			var chart = TwoSeriesChart();
			using (var wizard = new WizardForm(chart, null))
			{
				wizard.Show();
				var page = wizard.CurrentPage;
				Find<CollectionEditor>(page, "seriesColEdit").SelectedItem = wizard.PreviewControl.Series[0];
				var tabs = Find<TabControl>(page, "tabControl1");
				tabs.SelectedTab = (TabPage)Find<Control>(page, "tabPagePointData");
				var table = (DataTable)Find<DataGridView>(page, "dataGridPointData").DataSource;
				Assert.Equal(4, table.Rows.Count);
				table.Rows[2][1] = 42.0;
				Assert.Equal(42.0, wizard.PreviewControl.Series[0].Points[2].YValues[0]);
				var added = table.NewRow();
				added[0] = "Q5";
				added[1] = 8.0;
				table.Rows.Add(added);
				Assert.Equal(5, wizard.PreviewControl.Series[0].Points.Count);
				Assert.Equal("Q5", wizard.PreviewControl.Series[0].Points[4].XValue);
				Assert.Equal(8.0, wizard.PreviewControl.Series[0].Points[4].YValues[0]);
				table.Rows[1][0] = System.DBNull.Value;
				Assert.Equal("", wizard.PreviewControl.Series[0].Points[1].XValue);
				wizard.Finish();
			}
			Assert.Equal(42.0, chart.Series[0].Points[2].YValues[0]);
		}
	
		[Fact]
		public void SeriesBoundInTheSeriesPageTakesTheDataSourceColumns()
		{
			var chart = TwoSeriesChart();
			var data = new DataTable();
			data.Columns.Add("Quarter", typeof(string));
			data.Columns.Add("Sales", typeof(double));
			data.Rows.Add("Q1", 10.0);
			chart.DataSource = data;
			using (var wizard = new WizardForm(chart, null))
			{
				wizard.Show();
				var page = wizard.CurrentPage;
				Find<CollectionEditor>(page, "seriesColEdit").SelectedItem = wizard.PreviewControl.Series[0];
				var x = Find<ComboBox>(page, "comboBoxBind1");
				var y = Find<ComboBox>(page, "comboBoxBind2");
				Assert.Contains("Quarter", x.Items.Cast<object>());
				Assert.Contains("Sales", y.Items.Cast<object>());
				Assert.False(Find<ComboBox>(page, "comboBoxBind3").Parent.Visible);
				x.Text = "Quarter";
				y.Text = "Sales";
				wizard.Finish();
			}
			Assert.Equal("Quarter", chart.Series[0].ValueMemberX);
			Assert.Equal("Sales", chart.Series[0].ValueMembersY);
		}
	}
}
