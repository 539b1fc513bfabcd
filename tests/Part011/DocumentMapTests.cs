using System;
using System.Data;
using System.IO;
using System.Linq;
using GrapeCity.ActiveReports;
using GrapeCity.ActiveReports.Document;
using GrapeCity.ActiveReports.Extensibility.Layout;
using GrapeCity.ActiveReports.PageReportModel;
using Xunit;

namespace Tests.Part011
{
	// The document map and bookmarks that a laid-out report hands the renderers (ILayoutTree.MetadataDictionary).
	public class DocumentMapTests
	{
		/// <summary>
		/// Every test reads this template; the last two replace its body before laying it out.
		/// </summary>
		private static readonly string Template = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "Part011", "Toc.rdlx");

		/// <summary>
		/// Lays the report out with a one-column table of the rows "Row 1" to "Row n". Each data
		/// set the report asks for gets that same table.
		/// </summary>
		private static IMetadataDictionary Metadata(PageReport report, int rows)
		{
			var document = new PageDocument(report);
			document.LocateDataSource += (sender, args) =>
			{
				var table = new DataTable();
				table.Columns.Add("Name", typeof(string));
				for (var i = 1; i <= rows; i++)
					table.Rows.Add("Row " + i);
				args.Data = table;
			};
			return document.Layout.MetadataDictionary;
		}

		/// <summary>
		/// The ".TOC" entry holds the document map: its entries are the top level, and each is a
		/// dictionary of the entries nested below it.
		/// </summary>
		private static IMetadataDictionary Toc(IMetadataDictionary metadata) => (IMetadataDictionary)metadata[".TOC"];

		[Fact]
		public void EntriesFollowTheLayoutTopToBottomAndBookmarksStandByName()
		{
			var metadata = Metadata(new PageReport(new FileInfo(Template)), 3);

			// NotesBox comes first in the template but is placed below the table; so is LaterNote in NotesBox.
			Assert.Equal(new[] { "Title", "Lines", "Notes" }, Toc(metadata).Select(e => e.Name));
			Assert.Equal(new[] { "First note", "Second note" }, ((IMetadataDictionary)Toc(metadata).Last()).Select(e => e.Name));
			Assert.Equal("Title", metadata["top"].ReportItem.Name);
			// The body starts 1440 twips (1 in) down, and Row 2 sits one 0.5 in row below that:
			// 1440 + 720 = 2160, compared to one decimal place.
			Assert.Equal(1440f + 0.5f * 1440, metadata["row-Row 2"].LayoutArea.Top, 1);
			// With three rows there is no Row 4, and a missing key reads as null rather than
			// throwing.
			Assert.Null(metadata["row-Row 4"]);
		}

		[Fact]
		public void EntriesOfRowsAndOfItemsInsideALabelledItemAreNestedInIt()
		{
			var toc = Toc(Metadata(new PageReport(new FileInfo(Template)), 3)).ToArray();

			Assert.Equal(new[] { "Row 1", "Row 2", "Row 3" }, ((IMetadataDictionary)toc[1]).Select(e => e.Name));
			Assert.Equal(2, ((IMetadataDictionary)toc[2]).Count());
			// The title has a label but nothing inside it, so its entry has no children.
			Assert.Empty((IMetadataDictionary)toc[0]);
		}

		[Fact]
		public void EntriesOfTablixGroupsNestInTheGroupsAroundThem()
		{
			var tablix = new Tablix { DataSetName = "Rows", Width = new Length("2in"), Height = new Length("0.5in") };
			tablix.TablixBody.TablixColumns.Add(new TableColumn { Width = new Length("2in") });
			foreach (var label in new[] { "Head", "Cell" })
			{
				var row = new TableRow { Height = new Length("0.25in") };
				row.TableCells.Add(new TableCell());
				row.TableCells[0].ReportItems.Add(new TextBox { Value = "=Fields!Name.Value", Label = label });
				tablix.TablixBody.TablixRows.Add(row);
			}
			// Group labels are expressions, so each group value gets its own entry, such as "Group
			// Row 1".
			var outer = new TablixMember { Group = "Outer", Label = "=\"Group \" & Fields!Name.Value" };
			outer.TablixMembers.Add(new TablixMember { Group = "Details", Label = "=Fields!Name.Value" });
			// The member without a group holds the head row, so the "Head" label stays at the top
			// level ahead of the groups.
			tablix.TablixRowHierarchy.TablixMembers.Add(new TablixMember());
			tablix.TablixRowHierarchy.TablixMembers.Add(outer);
			var report = new PageReport(new FileInfo(Template));
			report.Report.Body.ReportItems.Clear();
			report.Report.Body.ReportItems.Add(tablix);

			var toc = Toc(Metadata(report, 2)).ToArray();

			Assert.Equal(new[] { "Head", "Group Row 1", "Group Row 2" }, toc.Select(e => e.Name));
			var inner = ((IMetadataDictionary)toc[2]).Single();
			Assert.Equal("Row 2", inner.Name);
			Assert.Equal("Cell", ((IMetadataDictionary)inner).Single().Name);
		}

		[Fact]
		public void AFixedPageGivesAnEntryOnEachPageItLaysOutEvenWithEqualLabels()
		{
			var fixedPage = new FixedPage { DataSetName = "Rows" };
			fixedPage.Pages.Add(new GrapeCity.ActiveReports.PageReportModel.Page());
			fixedPage.Pages[0].ReportItems.Add(new TextBox { Value = "=Fields!Name.Value", Label = "Customer" });
			var report = new PageReport(new FileInfo(Template));
			report.Report.Body.ReportItems.Clear();
			report.Report.Body.ReportItems.Add(fixedPage);

			var toc = Toc(Metadata(report, 2)).ToArray();

			// Equal labels are not merged: two rows lay out two pages, and each page gets its own
			// entry.
			Assert.Equal(new[] { "Customer", "Customer" }, toc.Select(e => e.Name));
			Assert.Equal(new[] { 1, 2 }, toc.Select(e => e.LayoutArea.Page.PageNumber));
		}
	}
}
