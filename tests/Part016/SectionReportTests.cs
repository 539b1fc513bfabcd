using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml;
using GrapeCity.ActiveReports;
using GrapeCity.ActiveReports.Document.Section;
using Xunit;

namespace Tests.Part016
{
	public class SectionReportTests
	{
		private static DataTable Orders(int count)
		{
			var table = new DataTable("Orders");
			table.Columns.Add("Customer", typeof(string));
			table.Columns.Add("Total", typeof(double));
			for (int i = 1; i <= count; i++)
				table.Rows.Add("Customer " + i, i * 40.5);
			return table;
		}

		private static SectionReport Load(DataTable data)
		{
			var report = new SectionReport();
			using (var reader = XmlReader.Create(Path.Combine(AppContext.BaseDirectory, "data", "Part016", "Orders.rpx")))
				report.LoadLayout(reader);
			report.DataSource = data;
			return report;
		}

		private static string[] Texts(Page page)
			=> page.CanvasItems.OfType<DrawText2>().SelectMany(t => t.Lines).ToArray();

		[Fact]
		public void ReportRunsIntoPagesWithHeaderDetailsFooterAndScript()
		{
			var report = Load(Orders(3));
			report.Run();
			var pages = report.Document.Pages;
			Assert.Single(pages);
			var texts = Texts(pages[0]);
			Assert.Contains("Orders of the week", texts);
			Assert.Contains("Customer 1", texts);
			Assert.Contains("Customer 3 (large)", texts);
			Assert.Contains("121.50", texts);
			Assert.Contains("Page 1", texts);
			Assert.Contains("End of the orders", texts);
		}
	}
}
