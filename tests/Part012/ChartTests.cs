using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Xml;
using GrapeCity.ActiveReports.Chart;
using GrapeCity.ActiveReports.Chart.Exchange;
using GrapeCity.ActiveReports.Chart.Graphics;
using Xunit;

namespace Tests.Part012
{
	/// <summary>
	/// Charts are drawn into 400 × 300 bitmaps, and only pixels of exactly a series' color are
	/// counted.
	/// </summary>
	public class ChartTests
	{
		/// <summary>
		/// A red line and blue bars over Q1 to Q4 on one area and legend. The bars are added first,
		/// so the series order is South, North.
		/// </summary>
		private static SharpGraphCore TwoSeriesChart()
		{
			var chart = new SharpGraphCore();
			var area = new ChartArea { Name = "Area1" };
			chart.ChartAreas.Add(area);
			var legend = new Legend { Name = "Legend1" };
			chart.Legends.Add(legend);
			chart.Titles.Add(new Title { Name = "Title1", Text = "Sales" });
			chart.Titles.Add(new Title { Name = "Title2", Text = "Units", Docking = DockType.Left });
			var line = new Series { Name = "North", Type = ChartType.Line, Color = Color.FromArgb(255, 0, 0), Legend = legend };
			line.ChartArea = area;
			var bars = new Series { Name = "South", Type = ChartType.Bar2D, Color = Color.FromArgb(0, 0, 255), Legend = legend };
			bars.ChartArea = area;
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

		private static int CountPixels(Bitmap bitmap, Color color)
		{
			int count = 0;
			for (int x = 0; x < bitmap.Width; x++)
				for (int y = 0; y < bitmap.Height; y++)
					if (bitmap.GetPixel(x, y).ToArgb() == color.ToArgb())
						count++;
			return count;
		}

		/// <summary>
		/// Scans columns from left to right. Each run of columns taller than 15 matching pixels is
		/// one bar, recorded at its tallest column once a short column ends the run.
		/// </summary>
		private static System.Collections.Generic.List<int> BarHeights(Bitmap bitmap, Color color)
		{
			var heights = new System.Collections.Generic.List<int>();
			int run = 0;
			for (int x = 0; x < bitmap.Width; x++)
			{
				int column = 0;
				for (int y = 0; y < bitmap.Height; y++)
					if (bitmap.GetPixel(x, y).ToArgb() == color.ToArgb())
						column++;
				// Columns of a legend mark are too short to count.
				if (column > 15)
					run = System.Math.Max(run, column);
				else if (run > 0)
				{
					heights.Add(run);
					run = 0;
				}
			}
			return heights;
		}

		[Fact]
		public void TwoSeriesDrawTheirLineAndBarsInTheirColors()
		{
			var chart = TwoSeriesChart();
			using (var bitmap = new Bitmap(400, 300))
			{
				using (var graphics = System.Drawing.Graphics.FromImage(bitmap))
					chart.DrawContent(new Canvas(graphics), new Rectangle(0, 0, 400, 300));
				int red = CountPixels(bitmap, Color.FromArgb(255, 0, 0));
				int blue = CountPixels(bitmap, Color.FromArgb(0, 0, 255));
				Assert.True(red > 300, "line pixels: " + red);
				Assert.True(blue > 2000, "bar pixels: " + blue);
				// The bars stand left to right in the order of their points, as tall as their values (5, 2, 6, 1).
				var heights = BarHeights(bitmap, Color.FromArgb(0, 0, 255));
				Assert.Equal(4, heights.Count);
				Assert.True(heights[2] > heights[0] && heights[0] > heights[1] && heights[1] > heights[3], string.Join(",", heights));
				// The tallest bar is 6 and the shortest is 1, so their heights should be about 6
				// to 1; the range allows for rounding at the edges.
				Assert.InRange(heights[2] / (double)heights[3], 5.5, 6.5);
			}
		}

		[Fact]
		public void AChartSavedToXmlLoadsBackTheSameSeries()
		{
			var doc = new XmlDocument();
			var root = doc.CreateElement("SharpChart");
			doc.AppendChild(root);
			// true saves the points as well; the next test saves without them.
			Persistence.ToXml(TwoSeriesChart(), root, true);

			var loaded = new SharpGraphCore();
			Persistence.FromXml(loaded, root);

			Assert.Equal(new[] { "South", "North" }, loaded.Series.Cast<Series>().Select(s => s.Name));
			Series north = loaded.Series["North"];
			Assert.Equal(ChartType.Line, north.Type);
			Assert.Equal(new object[] { "Q1", "Q2", "Q3", "Q4" }, north.Points.Cast<DataPoint>().Select(p => p.XValue));
			Assert.Equal(new[] { 3.0, 7, 4, 9 }, north.Points.Cast<DataPoint>().Select(p => p.YValues[0]));
			// The loaded series refers to the loaded chart's own area, axis and legend, not to new
			// objects.
			Assert.Same(loaded.ChartAreas["Area1"], north.ChartArea);
			Assert.Same(loaded.ChartAreas["Area1"].Axes["AxisY"], north.AxisY);
			Assert.Same(loaded.Legends["Legend1"], north.Legend);
		}
	
		[Fact]
		public void AChartSavedWithoutDataLoadsBackItsSeriesWithoutPoints()
		{
			var doc = new XmlDocument();
			var root = doc.CreateElement("SharpChart");
			doc.AppendChild(root);
			Persistence.ToXml(TwoSeriesChart(), root, false);

			var loaded = new SharpGraphCore();
			Persistence.FromXml(loaded, root);

			Assert.Equal(new[] { "South", "North" }, loaded.Series.Cast<Series>().Select(s => s.Name));
			Assert.Equal(ChartType.Line, loaded.Series["North"].Type);
			Assert.Empty(loaded.Series["North"].Points);
		}

		[Fact]
		public void AChartFileThatBeginsWithAnXmlDeclarationLoads()
		{
			string path = System.IO.Path.GetTempFileName();
			try
			{
				Persistence.ToXml(TwoSeriesChart(), path, true);
				// Puts an XML declaration ahead of the saved content, so the file begins with it.
				System.IO.File.WriteAllText(path, "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n" + System.IO.File.ReadAllText(path));

				var loaded = new SharpGraphCore();
				Persistence.FromXml(loaded, path, true);

				Assert.Equal(new[] { "South", "North" }, loaded.Series.Cast<Series>().Select(s => s.Name));
			}
			finally
			{
				System.IO.File.Delete(path);
			}
		}

		private sealed class FrameDrawer : ICustomBorderDrawer
		{
			public readonly System.Collections.Generic.List<RectangleF> Drawn = new System.Collections.Generic.List<RectangleF>();

			/// <summary>
			/// 3 px on every side, so whatever lies inside the chart's frame must start at 3 and
			/// end by 397.
			/// </summary>
			public BorderSizes MeasureBorder() => new BorderSizes(3, 3, 3, 3);

			public void DrawBorder(RectangleF drawSpace, object drawer) => Drawn.Add(drawSpace);
		}

		[Fact]
		public void TheAreaCustomBorderIsDrawnAroundTheAreaAndTheLegend()
		{
			var chart = TwoSeriesChart();
			var chartBorder = new FrameDrawer();
			var areaBorder = new FrameDrawer();
			chart.ChartCustomBorderDrawer = chartBorder;
			chart.AreaCustomBorderDrawer = areaBorder;
			using (var bitmap = new Bitmap(400, 300))
			using (var graphics = System.Drawing.Graphics.FromImage(bitmap))
				chart.DrawContent(new Canvas(graphics), new Rectangle(0, 0, 400, 300));
			// The chart's border gets the whole drawing rectangle, once.
			Assert.Equal(new[] { new RectangleF(0, 0, 400, 300) }, chartBorder.Drawn);
			// One frame around the area, one around the legend, both inside the chart's.
			Assert.Equal(2, areaBorder.Drawn.Count);
			Assert.All(areaBorder.Drawn, r => Assert.True(r.Left >= 3 && r.Right <= 397 && r.Width > 0, r.ToString()));
		}

		[Fact]
		public void ADataSourceWithoutTheBoundXMemberIsRefusedAndTheOldOneKept()
		{
			var chart = TwoSeriesChart();
			var good = new DataTable();
			good.Columns.Add("Quarter");
			good.Rows.Add("Q1");
			var bad = new DataTable();
			bad.Columns.Add("Region");
			bad.Rows.Add("East");
			// North's X values come from "Quarter", a column the bad table does not have.
			chart.Series["North"].ValueMemberX = "Quarter";

			chart.DataSource = good;
			Assert.Equal("Q1", chart.Series["North"].GetXvalue(chart, 0));
			// The refused assignment throws and leaves the previous source in place.
			Assert.Throws<ArgumentException>(() => chart.DataSource = bad);
			Assert.Same(good, chart.DataSource);
		}
	
		[Fact]
		public void BubblesGrowWithTheirSizeValue()
		{
			var chart = new SharpGraphCore();
			var area = new ChartArea { Name = "Area1" };
			chart.ChartAreas.Add(area);
			var bubbles = new Series { Name = "Bubbles", Type = ChartType.BubbleXY, Color = Color.FromArgb(0, 128, 0) };
			bubbles.ChartArea = area;
			bubbles.Points.Add(new DataPoint(1.0, new[] { 5.0, 1.0 }));
			bubbles.Points.Add(new DataPoint(9.0, new[] { 5.0, 4.0 }));
			chart.Series.Add(bubbles);
			using (var bitmap = new Bitmap(400, 300))
			{
				using (var graphics = System.Drawing.Graphics.FromImage(bitmap))
					chart.DrawContent(new Canvas(graphics), new Rectangle(0, 0, 400, 300));
				int small = 0;
				int large = 0;
				for (int x = 0; x < bitmap.Width; x++)
					for (int y = 0; y < bitmap.Height; y++)
						if (bitmap.GetPixel(x, y).ToArgb() == Color.FromArgb(0, 128, 0).ToArgb())
						{
							// The points at x 1 and x 9 fall in the left and right halves of the
							// 400 px bitmap.
							if (x < 200)
								small++;
							else
								large++;
						}
				// Sizes 1 and 4: the larger bubble is about four times as wide, sixteen times the area.
				Assert.True(small > 0, "small bubble");
				// A size ratio of 4 gives about 16 times the area; the range allows for edge
				// pixels and axis scaling.
				Assert.InRange(large / (double)small, 8.0, 20.0);
			}
		}
	}
}
