/*
 * Checks how section reports lay out and paginate. Reports are built in code by RunWithSubReport
 * or from an XML layout by FromLayout, fed a DataTable from Column or built inline, run, and then
 * inspected through the DrawText2 items on each page. Sizes in the XML are in twips, 1440 to an
 * inch, while canvas positions are compared in inches. The cases cover subreports, section and
 * control events, page and running summaries, repeated group headers, sections split across pages,
 * KeepTogether, page breaks, group page numbers and multi-column details.
 */
using System.Data;
using System.Linq;
using GrapeCity.ActiveReports;
using GrapeCity.ActiveReports.Document.Section;
using GrapeCity.ActiveReports.SectionReportModel;
using Xunit;

namespace Tests.Part016
{
	public class SectionLayoutTests
	{
		/// <summary>
		/// One string column named like the table and one row per value; with no values the table
		/// is empty.
		/// </summary>
		private static DataTable Column(string name, params string[] values)
		{
			var table = new DataTable(name);
			table.Columns.Add(name, typeof(string));
			foreach (var value in values)
				table.Rows.Add(value);
			return table;
		}

		// A report whose detail shows each name with a subreport of that many item rows (0.2 inch each), run.
		private static SectionReport RunWithSubReport(int items, params string[] names)
		{
			var child = new SectionReport();
			var childDetail = new Detail { Name = "ChildDetail", Height = 0.2f };
			childDetail.Controls.Add(new TextBox { Name = "txtItem", DataField = "Item", Width = 2f, Height = 0.2f });
			child.Sections.Add(childDetail);
			// The child has its own data, so every run of the subreport prints all its item rows
			// whatever the parent record.
			child.DataSource = Column("Item", Enumerable.Range(1, items).Select(i => "Item " + i).ToArray());

			var report = new SectionReport();
			var detail = new Detail { Name = "Detail1", Height = 0.5f };
			detail.Controls.Add(new TextBox { Name = "txtName", DataField = "Name", Width = 1f, Height = 0.2f });
			// The subreport's 0.5-inch height is only its starting size; the test expects the
			// detail to grow with the child rows.
			detail.Controls.Add(new SubReport { Name = "Items", Report = child, Left = 1f, Width = 3f, Height = 0.5f });
			report.Sections.Add(new ReportHeader { Name = "ReportHeader1", Height = 0f });
			report.Sections.Add(detail);
			report.Sections.Add(new ReportFooter { Name = "ReportFooter1", Height = 0f });
			report.DataSource = Column("Name", names);
			report.Run();
			return report;
		}

		[Fact]
		public void SubReportRunsForEachRecordAndItsSectionGrows()
		{
			var report = RunWithSubReport(5, "A", "B");

			var texts = report.Document.Pages[0].CanvasItems.OfType<DrawText2>().Where(t => !t.Text.StartsWith("Evaluation")).ToList();
			Assert.Equal(new[] { "A", "Item 1", "Item 2", "Item 3", "Item 4", "Item 5", "B", "Item 1", "Item 2", "Item 3", "Item 4", "Item 5" },
				texts.Select(t => t.Text).ToArray());
			// The first record's section grew to its five child rows (1 inch), so the second starts below them.
			Assert.Equal(texts[0].Bounds.Y + 1f, texts[6].Bounds.Y, 3);
		}

		[Fact]
		public void SubReportLongerThanThePageGoesOnOnTheNextPage()
		{
			var report = RunWithSubReport(60, "A");

			// 45 rows of 0.2 inch fill the 9-inch page body; the other 15 follow on the next page.
			var pages = report.Document.Pages.Select(p => p.CanvasItems.OfType<DrawText2>().Where(t => !t.Text.StartsWith("Evaluation")).Select(t => t.Text).ToList()).ToList();
			// 46 is A plus 45 items on the first page.
			Assert.Equal(new[] { 46, 15 }, pages.Select(p => p.Count));
			// Joined across pages, every item must appear once and in order, so none is lost or
			// repeated at the break.
			Assert.Equal(new[] { "A" }.Concat(Enumerable.Range(1, 60).Select(i => "Item " + i)), pages.SelectMany(p => p));
		}

		[Fact]
		public void AddingAndRemovingSectionsRaisesTheReportsSectionEvents()
		{
			var report = new SectionReport();
			var log = new System.Collections.Generic.List<string>();
			// SectionIndex 0 is the position the detail takes in the empty collection.
			report.SectionAdded += (s, e) => log.Add("added " + e.Section.Name + " " + e.SectionIndex);
			report.SectionRemoving += (s, e) => log.Add("removing " + e.Section.Name);
			report.SectionRemoved += (s, e) => log.Add("removed " + e.Section.Name);
			var detail = new Detail { Name = "Detail1" };
			report.Sections.Add(detail);
			// The log order shows SectionRemoving raised before and SectionRemoved after the
			// removal.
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
			// The run between Add and Remove must add nothing to the log.
			report.Run();
			detail.Controls.Remove(label);
			Assert.Equal(new[] { "added Label1", "removed Label1" }, log);
		}

		private static SectionReport FromLayout(string sections, DataTable data)
		{
			var report = new SectionReport();
			// The sections are wrapped in a minimal layout with a print width of 9360 twips, 6.5
			// inches.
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
			// 80 records of 0.2 inch cannot fit one 9-inch body, so there are at least two pages.
			for (int i = 1; i <= 80; i++)
				data.Rows.Add(i);
			// PageTotal with Sum starts again on each page, and the footer's format puts Page
			// before the sum.
			var report = FromLayout(@"<Section Type=""PageHeader"" Name=""PageHeader1"" Height=""0"" />
<Section Type=""Detail"" Name=""Detail1"" Height=""288"">
<Control Type=""AR.Field"" Name=""txtTotal"" DataField=""Total"" OutputFormat=""0"" Left=""0"" Top=""0"" Width=""1440"" Height=""288"" /></Section>
<Section Type=""PageFooter"" Name=""PageFooter1"" Height=""288"">
<Control Type=""AR.Field"" Name=""txtPage"" DataField=""Total"" SummaryType=""PageTotal"" SummaryFunc=""Sum"" OutputFormat=""Page 0"" Left=""0"" Top=""0"" Width=""1440"" Height=""288"" /></Section>", data);

			Assert.True(report.Document.Pages.Count >= 2);
			foreach (var page in report.Document.Pages)
			{
				var texts = page.CanvasItems.OfType<DrawText2>().Select(t => t.Text).ToList();
				// Detail values are the only texts starting with a digit, so their sum must match
				// the footer on the same page.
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
			// Group restarts at each RegionHeader change while All runs over the report: North
			// gives 1 then 1 + 2 = 3, then South restarts at 4 while the overall total goes on to
			// 3 + 4 = 7.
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
			// 60 North records of 0.2 inch plus the header overflow one page, so North continues
			// on the second page.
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
			// The second page opens with the repeated North header; after skipping the first
			// header, the headers left are that repeat and South.
			Assert.Equal("North", pages[1][0]);
			Assert.Equal(new[] { "North", "South" }, pages.SelectMany(p => p).Where(t => !t.StartsWith("Customer")).Skip(1));
		}

		[Fact]
		public void SectionTallerThanThePageGoesOnOnTheNextPageWithNoLineLostOrShownTwice()
		{
			var lines = Enumerable.Range(1, 80).Select(i => "Line " + i).ToArray();
			// &#10; puts a newline into the attribute, so the field holds 80 lines in a 0.2-inch
			// box that must grow.
			var report = FromLayout(@"<Section Type=""Detail"" Name=""Detail1"" Height=""288"">
<Control Type=""AR.Field"" Name=""txtLines"" Text=""" + string.Join("&#10;", lines) + @""" Left=""0"" Top=""72"" Width=""2880"" Height=""288"" /></Section>", Column("Name", "A"));

			Assert.Equal(2, report.Document.Pages.Count);
			// The lines of the grown text box that each page shows inside the box's clip.
			var shown = report.Document.Pages.SelectMany(page =>
			{
				var items = page.CanvasItems.ToList();
				// Each page draws the grown box with all 80 lines and shows only its own part
				// through a clip.
				var box = items.OfType<DrawText2>().Single(t => t.Lines.Length == lines.Length);
				// The clip that applies is the last IntersectClip placed before the text item.
				var clip = items.Take(items.IndexOf(box)).OfType<IntersectClip>().Last().Rectangle;
				// Lines are taken as equal slices of the box's height; a line counts as shown only
				// when it lies fully inside the clip, with 0.001 of slack for rounding.
				float line = box.Bounds.Height / lines.Length;
				return box.Lines.Where((l, i) => box.Bounds.Y + i * line >= clip.Top - 1e-3f && box.Bounds.Y + (i + 1) * line <= clip.Bottom + 1e-3f);
			});
			Assert.Equal(lines, shown);
		}

		[Fact]
		public void SectionThatDoesNotFitIsCutBetweenItsControlsUnlessKeepTogetherMovesItWhole()
		{
			foreach (var keepTogether in new[] { 0, 1 })
			{
				// Four 2-inch records fill 8 inches of the 9-inch page body; the fifth has 1 inch left.
				var report = FromLayout(@"<Section Type=""Detail"" Name=""Detail1"" Height=""2880"" KeepTogether=""" + keepTogether + @""">
<Control Type=""AR.Field"" Name=""txtTop"" DataField=""Name"" Left=""0"" Top=""0"" Width=""1440"" Height=""288"" />
<Control Type=""AR.Field"" Name=""txtBottom"" DataField=""Name"" Left=""0"" Top=""2592"" Width=""1440"" Height=""288"" /></Section>", Column("Name", "R1", "R2", "R3", "R4", "R5"));

				var pages = report.Document.Pages.Select(p => p.CanvasItems.OfType<DrawText2>().Count(t => t.Text == "R5")).ToArray();
				// Without KeepTogether R5 is cut between its two fields, one on each page; with it
				// the whole record moves to page two.
				Assert.Equal(keepTogether == 1 ? new[] { 0, 2 } : new[] { 1, 1 }, pages);
			}
		}

		[Fact]
		public void PageBreakControlStartsANewPageInsideTheSection()
		{
			// The PageBreak at 0.5 inch sends the After label below it to a new page, though both
			// are in the same section.
			var report = FromLayout(@"<Section Type=""Detail"" Name=""Detail1"" Height=""1440"">
<Control Type=""AR.Label"" Name=""lblBefore"" Caption=""Before"" Left=""0"" Top=""0"" Width=""1440"" Height=""288"" />
<Control Type=""AR.PageBreak"" Name=""PageBreak1"" Left=""0"" Top=""720"" Width=""1440"" Height=""0"" />
<Control Type=""AR.Label"" Name=""lblAfter"" Caption=""After"" Left=""0"" Top=""864"" Width=""1440"" Height=""288"" /></Section>", Column("Name", "A"));

			var pages = report.Document.Pages.Select(p => string.Join(" ", p.CanvasItems.OfType<DrawText2>().Select(t => t.Text).Where(t => !t.StartsWith("Evaluation")))).ToArray();
			Assert.Equal(new[] { "Before", "After" }, pages);
		}

		[Fact]
		public void ReportInfoWithSummaryGroupCountsThePagesOfItsGroup()
		{
			var data = new DataTable("Orders");
			data.Columns.Add("Region", typeof(string));
			data.Columns.Add("Customer", typeof(string));
			foreach (var region in new[] { "North", "South" })
				for (int i = 1; i <= 50; i++)
					data.Rows.Add(region, "Customer " + i);
			// The braces are doubled because string.Format fills in only the control name, which
			// leaves {PageNumber} and {PageCount} in the layout.
			const string info = @"<Control Type=""AR.ReportInfo"" Name=""{0}"" FormatString=""Page {{PageNumber}} of {{PageCount}}"" SummaryGroup=""RegionHeader"" SummaryRunning=""Group"" Left=""3000"" Top=""0"" Width=""2880"" Height=""288"" />";
			// NewPage starts each group on a page and RepeatStyle repeats its header when the
			// group goes on; with SummaryRunning Group the numbers count pages within the group.
			var report = FromLayout(@"<Section Type=""GroupHeader"" Name=""RegionHeader"" DataField=""Region"" NewPage=""1"" RepeatStyle=""1"" Height=""288"">" + string.Format(info, "infoHeader") + @"</Section>
<Section Type=""Detail"" Name=""Detail1"" Height=""288"">
<Control Type=""AR.Field"" Name=""txtCustomer"" DataField=""Customer"" Left=""0"" Top=""0"" Width=""2880"" Height=""288"" /></Section>
<Section Type=""GroupFooter"" Name=""RegionFooter"" Height=""288"">" + string.Format(info, "infoFooter") + "</Section>", data);

			// Each page's Page texts are joined, so a page that shows both the header's and the
			// footer's info yields two entries.
			var shown = report.Document.Pages.Select(p => string.Join(", ", p.CanvasItems.OfType<DrawText2>().Select(t => t.Text).Where(t => t.StartsWith("Page ")))).ToArray();
			// Each group starts a page, and its header starts its next page again.
			Assert.Equal(new[] { "Page 1 of 2", "Page 2 of 2, Page 2 of 2", "Page 1 of 2", "Page 2 of 2, Page 2 of 2" }, shown);
		}

		[Fact]
		public void MultiColumnDetailPlacesRecordsInItsColumnsDownAcrossOrAcrossDown()
		{
			foreach (var across in new[] { false, true })
			{
				// Two 3-inch columns 0.5 inch apart in the 6.5-inch print width; 3-inch records, three to a column of the 9-inch body.
				var report = FromLayout(@"<Section Type=""Detail"" Name=""Detail1"" Height=""4320"" ColumnCount=""2"" ColumnSpacing=""720"" ColumnDirection=""" + (across ? 1 : 0) + @""">
<Control Type=""AR.Field"" Name=""txtName"" DataField=""Name"" Left=""0"" Top=""0"" Width=""1440"" Height=""288"" /></Section>", Column("Name", "1", "2", "3", "4", "5", "6", "7", "8"));

				// Each text carries its page index and record number, and sorting by record makes
				// texts[0] record 1 in the first column and row.
				var texts = report.Document.Pages.SelectMany((p, page) => p.CanvasItems.OfType<DrawText2>().Where(t => !t.Text.StartsWith("Evaluation"))
					.Select(t => new { Record = int.Parse(t.Text) - 1, Page = page, t.Bounds.X, t.Bounds.Y })).OrderBy(t => t.Record).ToList();
				Assert.Equal(Enumerable.Range(0, 8), texts.Select(t => t.Record));
				foreach (var t in texts)
				{
					// Six records fit a page, two columns of three. Down-across puts place k in
					// column k/3 and row k%3, across-down in column k%2 and row k/2; record 5 (k =
					// 4) goes to column 1, row 1 in one order and column 0, row 2 in the other.
					int k = t.Record % 6, column = across ? k % 2 : k / 3, row = across ? k / 2 : k % 3;
					// Each further column lies 3.5 inches right (3 inches wide plus 0.5 spacing)
					// and each row 3 inches down; records 7 and 8 take the first places of page 1.
					Assert.Equal(new object[] { t.Record / 6, texts[0].X + column * 3.5f, texts[0].Y + row * 3f }, new object[] { t.Page, t.X, t.Y });
				}
			}
		}
	}
}
