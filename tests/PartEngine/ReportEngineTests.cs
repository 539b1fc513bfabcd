/*
 * Checks the page-report engine against the Rows.rdlx and Logo.rdlx templates. It covers reading
 * templates into the model, parameter defaults, and data rows from a LocateDataSource handler
 * repeated in tables, tablixes and lists. It also covers growing text boxes, page breaks with page
 * numbers, expressions and aggregates, rendering through an extension, and fixed pages. Most tests
 * load the template, replace its body items, lay it out through Document and read the texts back
 * in layout order with Texts. The asserts treat 1440 layout units as one inch.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using GrapeCity.ActiveReports;
using GrapeCity.ActiveReports.Document;
using GrapeCity.ActiveReports.Extensibility.Layout;
using GrapeCity.ActiveReports.Extensibility.Rendering.Components;
using GrapeCity.ActiveReports.PageReportModel;
using Xunit;

namespace Tests.PartEngine
{
	public class ReportEngineTests
	{
		private static readonly string Template = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "PartEngine", "Rows.rdlx");

		/// <summary>
		/// The handler builds a new table on each request, with rows named Row 1 to Row n and
		/// amounts 10, 20 and so on, so three rows sum to 60; a rows count of 0 gives an empty
		/// table.
		/// </summary>
		private static PageDocument Document(PageReport report, int rows)
		{
			var document = new PageDocument(report);
			document.LocateDataSource += (sender, args) =>
			{
				var table = new DataTable();
				table.Columns.Add("Name", typeof(string));
				table.Columns.Add("Amount", typeof(decimal));
				for (var i = 1; i <= rows; i++)
					table.Rows.Add("Row " + i, i * 10m);
				args.Data = table;
			};
			return document;
		}

		/// <summary>
		/// Depth-first and in child order: a text box gives its content value, and any other area
		/// gives the texts of its children.
		/// </summary>
		private static IEnumerable<string> Texts(ILayoutArea area) =>
			area.Children.SelectMany(c => c.ReportItem is ITextBox box ? new[] { box.ContentValue } : Texts(c));

		/// <summary>
		/// Reading PageCount and indexing every page makes the whole layout available as an array.
		/// </summary>
		private static ILayoutPage[] Pages(PageDocument document) =>
			Enumerable.Range(0, document.Layout.PageCount).Select(i => document.Layout[i]).ToArray();

		[Fact]
		public void TemplateIsReadIntoTheModel()
		{
			var report = new PageReport(new FileInfo(Template)).Report;

			Assert.Equal("Rows", report.Description);
			var page = report.ReportSections[0].Page;
			// The margins are compared in centimeters to six decimals; 3.81 cm is 1.5 inches,
			// which the page-break test checks again on the print page.
			Assert.Equal(2.54, page.LeftMargin.ToCentimeters(), 6);
			Assert.Equal(3.81, page.RightMargin.ToCentimeters(), 6);
			Assert.Equal(PaperOrientation.Portrait, page.PaperOrientation);
			Assert.Equal(new[] { "Title", "CustomerBox", "Lines", "Closing" }, report.ReportSections[0].Body.ReportItems.Select(i => i.Name));
			var table = (GrapeCity.ActiveReports.PageReportModel.Table)report.ReportSections[0].Body.ReportItems[2];
			Assert.Equal("Rows", table.DataSetName);
			Assert.Equal("=Fields!Name.Value", ((TextBox)table.Details.TableRows[0].TableCells[0].ReportItems[0]).Value.Expression);
			Assert.Equal("ACME", report.ReportParameters[0].DefaultValue.Values[0].Expression);
		}

		[Fact]
		public void ATemplateWithoutSectionsGivesItsPageAndItsEmbeddedImages()
		{
			var report = new PageReport(new FileInfo(Path.Combine(Path.GetDirectoryName(Template), "Logo.rdlx")));
			Assert.Equal(PaperOrientation.Landscape, report.Report.PaperOrientation);
			Assert.Equal(1.27, report.Report.LeftMargin.ToCentimeters(), 6);

			// The template has no sections yet lays out to one page; a paper width of 11 × 1440
			// units is 11 inches, matching its landscape orientation.
			var page = (ILayoutPrintPage)Pages(new PageDocument(report)).Single();
			Assert.Equal(11 * 1440f, page.PaperWidth, 1);
			var image = (IImage)page.BodyArea.Children.Single().ReportItem;
			Assert.Equal(ImageSizing.FitProportional, image.Sizing);
			// The image data is fetched through the image locator service that the image item
			// provides.
			var data = ((GrapeCity.ActiveReports.Extensibility.Rendering.IImageLocatorService)image.GetService(typeof(GrapeCity.ActiveReports.Extensibility.Rendering.IImageLocatorService))).GetImageData(image, true);
			Assert.Equal("image/png", data.MimeType);
			Assert.Equal(0x89, data.Stream.ReadByte());
		}

		[Fact]
		public void ParametersTakeTheirDefaultValuesConvertedToTheirType()
		{
			var report = new PageReport(new FileInfo(Template));
			var document = Document(report, 0);
			// The Customer parameter's default value ACME appears in the second text; Copies is
			// expected as the integer 3, its default converted to its declared type.
			Assert.Equal("Customer: ACME", Texts(Pages(document)[0].BodyArea).ElementAt(1));
			Assert.Equal(3, document.Layout.GetParameterValue("Copies"));

			// The program replaces a default value the way ReportEngineService does.
			report.Report.ReportParameters[0].DefaultValue.Values.Clear();
			report.Report.ReportParameters[0].DefaultValue.Values.Add("Globex");
			// Run lays the report out again into report.Document, so the changed default value
			// must appear there.
			report.Run();
			Assert.Equal("Customer: Globex", Texts(Pages(report.Document)[0].BodyArea).ElementAt(1));
		}

		[Fact]
		public void DetailRowsRepeatPerDataRowAndPushTheItemsBelowDown()
		{
			var document = Document(new PageReport(new FileInfo(Template)), 3);

			var body = Pages(document).Single().BodyArea;
			// Three rows give the amounts 10, 20 and 30 and a total of 60, and the texts appear in
			// layout order between the header and the closing line.
			Assert.Equal(new[] { "Sales list", "Customer: ACME", "Name", "Amount", "Row 1", "10", "Row 2", "20", "Row 3", "30", "Total", "60", "End of list" }, Texts(body));
			// Every item's top must already be in ascending order, so no item overlaps one above
			// it.
			var tops = body.Children.Select(c => c.Top).ToArray();
			Assert.Equal(tops.OrderBy(t => t), tops);
			// The table grew from 3 template rows to 5 rows, so the closing line moved down by 2 rows.
			Assert.Equal((1.75f + 0.5f) * 1440, body.Children.Last().Top, 1);
		}

		[Fact]
		public void ATextBoxThatCanGrowTakesTheHeightOfItsTextAndPushesTheItemsBelowDown()
		{
			var report = new PageReport(new FileInfo(Template));
			var body = report.Report.ReportSections[0].Body;
			var title = (TextBox)body.ReportItems[0];
			// With CanGrow set, a box 1 inch wide holding sixteen words must wrap; it is expected
			// to be taller than 4 × 0.5 × 1440 units (2 inches), with the next item starting
			// exactly at its bottom.
			title.CanGrow = true;
			title.Width = new Length("1in");
			title.Value = string.Join(" ", Enumerable.Repeat("long words", 8));

			var areas = Pages(Document(report, 0))[0].BodyArea.Children;
			Assert.True(areas[0].Height > 4 * 0.5f * 1440);
			Assert.Equal(areas[0].Top + areas[0].Height, areas[1].Top, 1);
		}

		[Fact]
		public void BodyBreaksOverPagesEachWithItsNumberAndTheTotal()
		{
			// Sixty rows force more than one page; each footer must read Page i of n with n the
			// final page count, even on the first page.
			var document = Document(new PageReport(new FileInfo(Template)), 60);

			var pages = Pages(document);
			Assert.True(pages.Length > 1);
			for (var i = 0; i < pages.Length; i++)
			{
				Assert.Equal($"Page {i + 1} of {pages.Length}", Texts(pages[i].Footer).Single());
				// Every body item must end within the body's height, allowing one unit of slack
				// for rounding.
				Assert.All(pages[i].BodyArea.Children, c => Assert.True(c.Top + c.Height <= pages[i].BodyArea.Height + 1));
			}
			var rows = pages.SelectMany(p => Texts(p.BodyArea)).Where(t => t.StartsWith("Row ")).ToArray();
			// The rows across all pages must be Row 1 to Row 60 in order, so a break neither loses
			// nor repeats a row.
			Assert.Equal(Enumerable.Range(1, 60).Select(i => "Row " + i), rows);
			var printPage = (ILayoutPrintPage)pages[0];
			// The template's right margin of 3.81 cm is 1.5 inches, and it reaches the print page
			// as 1.5 × 1440 units.
			Assert.Equal(1.5f * 1440, printPage.PaperRightMargin, 1);
		}

		/// <summary>
		/// A rendering extension that builds the layout itself through the report's
		/// ILayoutEngineFactory service and keeps the tree; its callback stores the page count on
		/// each call and returns whether that count is above zero.
		/// </summary>
		private sealed class LayoutProbe : GrapeCity.ActiveReports.Extensibility.Rendering.IRenderingExtension
		{
			public int NotifiedPages;
			public ILayoutTree Tree;

			public void Render(IReport report, GrapeCity.ActiveReports.Extensibility.Rendering.IO.StreamProvider streams, System.Collections.Specialized.NameValueCollection settings)
			{
				var factory = (ILayoutEngineFactory)report.GetService(typeof(ILayoutEngineFactory));
				Tree = factory.GetLayoutEngine().BuildLayout(new LayoutInfo(report, null, null, state => (NotifiedPages = state.LayoutTree.PageCount) > 0));
			}
		}

		[Fact]
		public void RenderHandsTheLayoutToTheExtension()
		{
			var probe = new LayoutProbe();
			Document(new PageReport(new FileInfo(Template)), 60).Render(probe, new GrapeCity.ActiveReports.Rendering.IO.MemoryStreamProvider(), null);

			Assert.True(probe.Tree.PageCount > 1);
			// The count stored by the last callback must equal the finished tree's page count.
			Assert.Equal(probe.Tree.PageCount, probe.NotifiedPages);
			Assert.Equal("Page 1 of " + probe.Tree.PageCount, Texts(probe.Tree[0].Footer).Single());
		}

		/// <summary>
		/// One probe text box replaces the body and is laid out over three rows. For example, the
		/// arithmetic case uses the first row's amount of 10: (10 + 5) × 2 − 10 / 5 = 28. The
		/// aggregates span all three rows, so Sum gives 60 and Avg gives 20.
		/// </summary>
		[Theory]
		[InlineData("plain text", "plain text")]
		[InlineData("=\"quoted \"\"text\"\"\"", "quoted \"text\"")]
		[InlineData("=Fields!Name.Value", "Row 1")]
		[InlineData("=Parameters!Customer.Value", "ACME")]
		[InlineData("=Globals!PageNumber & \"/\" & Globals!TotalPages", "1/1")]
		[InlineData("=(Fields!Amount.Value + 5) * 2 - 10 / 5", "28")]
		[InlineData("=Sum(Fields!Amount.Value)", "60")]
		[InlineData("=Count(Fields!Name.Value, \"Rows\") & \" \" & CountRows()", "3 3")]
		[InlineData("=Avg(Fields!Amount.Value) & \" \" & Min(Fields!Amount.Value) & \" \" & Max(Fields!Amount.Value)", "20 10 30")]
		[InlineData("=First(Fields!Name.Value) & \"-\" & Last(Fields!Name.Value)", "Row 1-Row 3")]
		public void ExpressionsAreEvaluatedInTheirScope(string expression, string expected)
		{
			var report = new PageReport(new FileInfo(Template));
			var body = report.Report.ReportSections[0].Body;
			body.ReportItems.Clear();
			body.ReportItems.Add(new TextBox { Name = "Probe", Value = expression, Width = new Length("2in"), Height = new Length("0.25in") });

			Assert.Equal(expected, Texts(Pages(Document(report, 3))[0].BodyArea).Single());
		}

		[Fact]
		public void AnUnknownNameInAnExpressionIsAnError()
		{
			var report = new PageReport(new FileInfo(Template));
			var body = report.Report.ReportSections[0].Body;
			body.ReportItems.Clear();
			body.ReportItems.Add(new TextBox { Value = "=Fieldz!Name.Value" });

			// The misspelled name Fieldz is expected to throw FormatException once ToList forces
			// the layout texts to be enumerated.
			Assert.Throws<FormatException>(() => Texts(Pages(Document(report, 1))[0].BodyArea).ToList());
		}

		[Fact]
		public void TablixRowsUnderAGroupRepeatPerDataRow()
		{
			// The first row-hierarchy member has no group, so Head appears once, while the member
			// with the Details group repeats the second row once per data row.
			var tablix = new Tablix { DataSetName = "Rows", Width = new Length("2in"), Height = new Length("0.5in") };
			tablix.TablixBody.TablixColumns.Add(new TableColumn { Width = new Length("2in") });
			foreach (var value in new[] { "Head", "=Fields!Name.Value" })
			{
				var row = new TableRow { Height = new Length("0.25in") };
				row.TableCells.Add(new TableCell());
				row.TableCells[0].ReportItems.Add(new TextBox { Value = value });
				tablix.TablixBody.TablixRows.Add(row);
			}
			tablix.TablixRowHierarchy.TablixMembers.Add(new TablixMember());
			tablix.TablixRowHierarchy.TablixMembers.Add(new TablixMember { Group = "Details" });
			var report = new PageReport(new FileInfo(Template));
			var body = report.Report.ReportSections[0].Body;
			body.ReportItems.Clear();
			body.ReportItems.Add(tablix);

			Assert.Equal(new[] { "Head", "Row 1", "Row 2" }, Texts(Pages(Document(report, 2))[0].BodyArea));
		}

		[Fact]
		public void AListRepeatsItsItemsPerDataRow()
		{
			// The list's 0.3-inch band repeats once per row with the text box 0.05 inch into each
			// band, so the expected tops are 0.05 and 0.35 inch.
			var list = new GrapeCity.ActiveReports.PageReportModel.List { DataSetName = "Rows", Width = new Length("2in"), Height = new Length("0.3in") };
			list.ReportItems.Add(new TextBox { Value = "=Fields!Name.Value", Top = new Length("0.05in"), Height = new Length("0.2in") });
			var report = new PageReport(new FileInfo(Template));
			var body = report.Report.ReportSections[0].Body;
			body.ReportItems.Clear();
			body.ReportItems.Add(list);

			var areas = Pages(Document(report, 2))[0].BodyArea.Children;
			Assert.Equal(new[] { "Row 1", "Row 2" }, areas.Select(a => ((ITextBox)a.ReportItem).ContentValue));
			Assert.Equal(new[] { 0.05f * 1440, 0.35f * 1440 }, areas.Select(a => (float)Math.Round(a.Top)));
		}

		[Fact]
		public void AFixedPageIsLaidOutWithItsOwnMargins()
		{
			// The fixed page's own 2 cm left margin must reach the print page as 2 / 2.54 × 1440 ≈
			// 1134 units; with two data rows the page is expected to show only Row 1.
			var fixedPage = new FixedPage();
			fixedPage.Pages.Add(new GrapeCity.ActiveReports.PageReportModel.Page { LeftMargin = new Length(2, Length.Unit.Centimeter) });
			fixedPage.Pages[0].ReportItems.Add(new TextBox { Value = "=Fields!Name.Value" });
			var report = new PageReport(new FileInfo(Template));
			report.Report.ReportSections[0].Body.ReportItems.Clear();
			report.Report.ReportSections[0].Body.ReportItems.Add(fixedPage);

			var page = (ILayoutPrintPage)Pages(Document(report, 2)).Single();
			Assert.Equal(2 / 2.54f * 1440, page.PaperLeftMargin, 1);
			Assert.Equal("Row 1", Texts(page.BodyArea).Single());
		}
	}
}
