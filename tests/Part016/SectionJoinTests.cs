using System.Data;
using System.Linq;
using GrapeCity.ActiveReports;
using GrapeCity.ActiveReports.Document.Section;
using GrapeCity.ActiveReports.SectionReportModel;
using Xunit;

namespace Tests.Part016
{
	public class SectionJoinTests
	{
		private static DataTable Column(string name, params string[] values)
		{
			var table = new DataTable(name);
			table.Columns.Add(name, typeof(string));
			foreach (var value in values)
				table.Rows.Add(value);
			return table;
		}

		[Fact]
		public void SubReportRunsForEachRecordAndItsSectionGrows()
		{
			var child = new SectionReport();
			var childDetail = new Detail { Name = "ChildDetail", Height = 0.2f };
			childDetail.Controls.Add(new TextBox { Name = "txtItem", DataField = "Item", Width = 2f, Height = 0.2f });
			child.Sections.Add(childDetail);
			child.DataSource = Column("Item", Enumerable.Range(1, 5).Select(i => "Item " + i).ToArray());

			var report = new SectionReport();
			var detail = new Detail { Name = "Detail1", Height = 0.5f };
			detail.Controls.Add(new TextBox { Name = "txtName", DataField = "Name", Width = 1f, Height = 0.2f });
			detail.Controls.Add(new SubReport { Name = "Items", Report = child, Left = 1f, Width = 3f, Height = 0.5f });
			report.Sections.Add(new ReportHeader { Name = "ReportHeader1", Height = 0f });
			report.Sections.Add(detail);
			report.Sections.Add(new ReportFooter { Name = "ReportFooter1", Height = 0f });
			report.DataSource = Column("Name", "A", "B");
			report.Run();

			var texts = report.Document.Pages[0].CanvasItems.OfType<DrawText2>().Where(t => !t.Text.StartsWith("Evaluation")).ToList();
			Assert.Equal(new[] { "A", "Item 1", "Item 2", "Item 3", "Item 4", "Item 5", "B", "Item 1", "Item 2", "Item 3", "Item 4", "Item 5" },
				texts.Select(t => t.Text).ToArray());
			// The first record's section grew to its five child rows (1 inch), so the second starts below them.
			Assert.Equal(texts[0].Bounds.Y + 1f, texts[6].Bounds.Y, 3);
		}

		[Fact]
		public void AddingAndRemovingSectionsRaisesTheReportsSectionEvents()
		{
			var report = new SectionReport();
			var log = new System.Collections.Generic.List<string>();
			report.SectionAdded += (s, e) => log.Add("added " + e.Section.Name + " " + e.SectionIndex);
			report.SectionRemoving += (s, e) => log.Add("removing " + e.Section.Name);
			report.SectionRemoved += (s, e) => log.Add("removed " + e.Section.Name);
			var detail = new Detail { Name = "Detail1" };
			report.Sections.Add(detail);
			report.Sections.Remove(detail);
			Assert.Equal(new[] { "added Detail1 0", "removing Detail1", "removed Detail1" }, log);
		}

		[Fact]
		public void AddingAndRemovingControlsRaisesTheSectionsControlEventsOnlyForItsOwnControls()
		{
			var report = new SectionReport();
			var detail = new Detail { Name = "Detail1", Height = 0.2f };
			report.Sections.Add(detail);
			var log = new System.Collections.Generic.List<string>();
			detail.ControlAdded += (s, e) => log.Add("added " + e.Control.Name);
			detail.ControlRemoved += (s, e) => log.Add("removed " + e.Control.Name);
			var label = new Label { Name = "Label1", Text = "x", Width = 1f, Height = 0.2f };
			detail.Controls.Add(label);
			report.Run();
			detail.Controls.Remove(label);
			Assert.Equal(new[] { "added Label1", "removed Label1" }, log);
		}

		private static SectionReport FromLayout(string sections, DataTable data)
		{
			var report = new SectionReport();
			using (var reader = System.Xml.XmlReader.Create(new System.IO.StringReader("<ActiveReportsLayout Version=\"3.6\" PrintWidth=\"9360\"><Sections>" + sections + "</Sections></ActiveReportsLayout>")))
				report.LoadLayout(reader);
			report.DataSource = data;
			report.Run();
			return report;
		}

		[Fact]
		public void PageTotalSumsTheRecordsOfItsOwnPage()
		{
			var data = new DataTable("Orders");
			data.Columns.Add("Total", typeof(double));
			for (int i = 1; i <= 80; i++)
				data.Rows.Add(i);
			var report = FromLayout(@"<Section Type=""PageHeader"" Name=""PageHeader1"" Height=""0"" />
<Section Type=""Detail"" Name=""Detail1"" Height=""288"">
<Control Type=""AR.Field"" Name=""txtTotal"" DataField=""Total"" OutputFormat=""0"" Left=""0"" Top=""0"" Width=""1440"" Height=""288"" /></Section>
<Section Type=""PageFooter"" Name=""PageFooter1"" Height=""288"">
<Control Type=""AR.Field"" Name=""txtPage"" DataField=""Total"" SummaryType=""PageTotal"" SummaryFunc=""Sum"" OutputFormat=""Page 0"" Left=""0"" Top=""0"" Width=""1440"" Height=""288"" /></Section>", data);

			Assert.True(report.Document.Pages.Count >= 2);
			foreach (var page in report.Document.Pages)
			{
				var texts = page.CanvasItems.OfType<DrawText2>().Select(t => t.Text).ToList();
				var records = texts.Where(t => char.IsDigit(t[0])).Sum(int.Parse);
				Assert.Contains("Page " + records, texts);
			}
		}

		[Fact]
		public void RunningSummaryOverTheGroupStartsAgainInEachGroupAndOverAllGoesOn()
		{
			var data = new DataTable("Orders");
			data.Columns.Add("Region", typeof(string));
			data.Columns.Add("Total", typeof(double));
			data.Rows.Add("North", 1.0);
			data.Rows.Add("North", 2.0);
			data.Rows.Add("South", 4.0);
			var report = FromLayout(@"<Section Type=""GroupHeader"" Name=""RegionHeader"" DataField=""Region"" Height=""0"" />
<Section Type=""Detail"" Name=""Detail1"" Height=""288"">
<Control Type=""AR.Field"" Name=""txtGroup"" DataField=""Total"" SummaryType=""SubTotal"" SummaryRunning=""Group"" SummaryGroup=""RegionHeader"" OutputFormat=""Group 0"" Left=""0"" Top=""0"" Width=""1440"" Height=""288"" />
<Control Type=""AR.Field"" Name=""txtAll"" DataField=""Total"" SummaryType=""SubTotal"" SummaryRunning=""All"" OutputFormat=""All 0"" Left=""1440"" Top=""0"" Width=""1440"" Height=""288"" /></Section>
<Section Type=""GroupFooter"" Name=""RegionFooter"" Height=""0"" />", data);

			Assert.Equal(new[] { "Group 1", "All 1", "Group 3", "All 3", "Group 4", "All 7" },
				report.Document.Pages[0].CanvasItems.OfType<DrawText2>().Select(t => t.Text).Where(t => !t.StartsWith("Evaluation")).ToArray());
		}

		[Fact]
		public void GroupHeaderWithRepeatStyleOnPageStartsEachPageOfItsGroup()
		{
			var data = new DataTable("Orders");
			data.Columns.Add("Region", typeof(string));
			data.Columns.Add("Customer", typeof(string));
			for (int i = 1; i <= 60; i++)
				data.Rows.Add("North", "Customer " + i);
			data.Rows.Add("South", "Customer 61");
			var report = FromLayout(@"<Section Type=""GroupHeader"" Name=""RegionHeader"" DataField=""Region"" RepeatStyle=""1"" Height=""288"">
<Control Type=""AR.Field"" Name=""txtRegion"" DataField=""Region"" Left=""0"" Top=""0"" Width=""1440"" Height=""288"" /></Section>
<Section Type=""Detail"" Name=""Detail1"" Height=""288"">
<Control Type=""AR.Field"" Name=""txtCustomer"" DataField=""Customer"" Left=""0"" Top=""0"" Width=""2880"" Height=""288"" /></Section>
<Section Type=""GroupFooter"" Name=""RegionFooter"" Height=""0"" />", data);

			var pages = report.Document.Pages.Select(p => p.CanvasItems.OfType<DrawText2>().Where(t => !t.Text.StartsWith("Evaluation"))
				.OrderBy(t => t.Bounds.Y).Select(t => t.Text).ToList()).ToList();
			Assert.Equal(2, pages.Count);
			Assert.Equal("North", pages[1][0]);
			Assert.Equal(new[] { "North", "South" }, pages.SelectMany(p => p).Where(t => !t.StartsWith("Customer")).Skip(1));
		}
	}
}
