using System.Collections.Generic;
using System.IO;
using System.Linq;
using GrapeCity.ActiveReports;
using GrapeCity.ActiveReports.Core.Rendering.Bookmarks;
using GrapeCity.ActiveReports.Extensibility.Rendering.Components;
using GrapeCity.ActiveReports.Extensibility.Rendering.Components.Matrix;
using GrapeCity.ActiveReports.PageReportModel;
using GrapeCity.ActiveReports.Rendering.Components;
using GrapeCity.ActiveReports.Rendering.Components.Interfaces;
using Xunit;

namespace Tests.Part011
{
	// The grids that the table, tablix and matrix layout extensions build, cut into pages.
	public class RegionLayoutTests
	{
		// Each page: the strip's height, and for each piece of the strip across the page its width and its cells' values by row.
		private static List<(int height, List<(int width, List<string> cells)> pieces)> Pages(LayoutList<LayoutList<LayoutCell>> layout, int height, int width)
		{
			var pages = new List<(int, List<(int, List<string>)>)>();
			// Invoke(height) takes the strip that fits in the height, and Tail holds the rest, or
			// null once nothing is left.
			for (var rows = layout; rows != null;)
			{
				var strip = rows.Invoke(height);
				var pieces = new List<(int, List<string>)>();
				// Each strip is then cut across by width in the same way.
				for (var columns = strip.Body; columns != null;)
				{
					var piece = columns.Invoke(width);
					// A cell shows as its top and its text, or as its item's name when it has no
					// text.
					pieces.Add((piece.Size, piece.Body.Cells.Select(c => c.Top + ":" + ((c.Item as ITextItem)?.Value ?? c.Item?.Name)).ToList()));
					columns = piece.Tail;
				}
				pages.Add((strip.Size, pieces));
				rows = strip.Tail;
			}
			return pages;
		}

		[Fact]
		public void ATableIsCutBetweenRowsAndColumnsAndItsFooterWaitsForTheLastPlace()
		{
			var table = DataRegionTests.Table(new PageReport(new FileInfo(DataRegionTests.Template)), new object[] { "North", "A", 1, null }, new object[] { "North", "B", 2, null });

			// Rows of 360 twips: header, group header, two details, footer; columns of 2880, 1440, 1440.
			var pages = Pages(new RenderContext().TableLayout(table), 800, 4400);

			// 800 twips hold two 360-twip rows: header and group header, then the two details,
			// then the footer alone. Across, 2880 + 1440 = 4320 fits in 4400, and the last 1440
			// column goes to a second piece.
			Assert.Equal(new[] { 720, 720, 360 }, pages.Select(p => p.height));
			Assert.Equal(new[] { 4320, 1440 }, pages[0].pieces.Select(p => p.width));
			Assert.Equal(new[] { "0:Item", "0:No.", "360:North" }, pages[0].pieces[0].cells);
			Assert.Equal(new[] { "0:Total" }, pages[2].pieces[0].cells);

			// A place that is not the last one stops before the footer, even with room for it.
			var held = Pages(new RenderContext { IsLastPlace = place => place > 0 }.TableLayout(table), 5000, 5760);
			// Place 0 is not the last place, so its page takes header, group header and both
			// details (4 × 360 = 1440) and leaves the footer to the next page.
			Assert.Equal(new[] { 1440, 360 }, held.Select(p => p.height));
		}

		[Fact]
		public void ATablixLaysOutItsBodyRowsOverItsColumnLeaves()
		{
			var tablix = DataRegionTests.Tablix(new ReportRenderingContext(), null, new object[] { "North", "A", 1, null }, new object[] { "South", "B", 2, null });

			var pages = Pages(new RenderContext().TablixLayout(tablix), 5000, 5000);

			// Each row's amount falls in its own column leaf, and the other cell of that row shows
			// 0.
			Assert.Equal(new[] { "0:A", "0:B", "360:1", "360:0", "720:0", "720:2" }, pages.Single().pieces.Single().cells);
		}

		[Fact]
		public void AMatrixIsCutBetweenItsDataCellsOrWithoutThemIntoBlankPieces()
		{
			var blank = new Matrix(new Length("2in"), new Length("1in"));
			var blankPages = Pages(new RenderContext().MatrixLayout(blank), 1000, 1000);
			// Without cells the 2 × 1 in area (2880 × 1440 twips) is cut at the limits: 1000 + 440
			// down and 1000 + 1000 + 880 across.
			Assert.Equal(new[] { 1000, 440 }, blankPages.Select(p => p.height));
			Assert.Equal(new[] { 1000, 1000, 880 }, blankPages[0].pieces.Select(p => p.width));

			var matrix = new Matrix(new Length("2in"), new Length("1in"), Cell("Left", "0in", "0in", "1in"), Cell("Right", "0in", "1in", "1in"), Cell("Below", "0.5in", "0in", "2in"));
			var pages = Pages(new RenderContext().MatrixLayout(matrix), 1000, 1500);
			// With cells, cuts fall on cell edges, at 0.5 in = 720 twips. Right starts at 1440,
			// which is within 1500, so it gets a piece of its own.
			Assert.Equal(new[] { 720, 720 }, pages.Select(p => p.height));
			Assert.Equal(new[] { "0:Left" }, pages[0].pieces[0].cells);
			Assert.Equal(new[] { "0:Below" }, pages[1].pieces[0].cells);
			// Below is 2 in = 2880 twips wide, more than 1500, yet it is not split: its strip is a
			// single piece.
			Assert.Equal(1, pages[1].pieces.Count);
		}

		[Fact]
		public void AFixedPageLaysOutItsPagesForEachRowStartingEachRowOnANewPage()
		{
			var report = new PageReport(new FileInfo(DataRegionTests.Template));
			var definition = new GrapeCity.ActiveReports.PageReportModel.FixedPage { Name = "Letters", DataSetName = "Sales", Width = new Length("6in"), Height = new Length("9in") };
			foreach (var value in new[] { "=Fields!Item.Value", "=Fields!Amount.Value" })
			{
				var page = new GrapeCity.ActiveReports.PageReportModel.Page();
				page.ReportItems.Add(new GrapeCity.ActiveReports.PageReportModel.TextBox { Value = value, Top = new Length("1in"), Left = new Length("0.5in"), Width = new Length("2in"), Height = new Length("0.25in") });
				definition.Pages.Add(page);
			}
			var (rows, outer) = DataRegionTests.Rows(report, new object[] { "North", "A", 1, null }, new object[] { "South", "B", 2, null });
			var fixedPage = new GrapeCity.ActiveReports.Core.Rendering.Bookmarks.FixedPage(new ReportRenderingContext(), definition, report.Report, outer);

			var pages = new List<string>();
			for (var layout = new RenderContext().FixedPageLayout(fixedPage); layout != null;)
			{
				var result = layout.Invoke(12960);
				// A page-break result has no body. The page is 8640 × 12960 twips, 6 × 9 in.
				var cell = result.IsPageBreak ? null : result.Body.Invoke(8640).Body;
				pages.Add(cell == null ? "break" : string.Join(",", cell.Cells.Select(c => c.Left + ":" + c.Top + ":" + ((ITextItem)c.Item).Value)));
				layout = result.Tail;
			}

			// Each text box sits 0.5 in = 720 twips from the left and 1 in = 1440 twips down. Each
			// row lays out both pages, with a break between rows.
			Assert.Equal(new[] { "720:1440:A", "720:1440:1", "break", "720:1440:B", "720:1440:2" }, pages);
		}

		/// <summary>
		/// A 0.5 in tall rectangle whose name is what Pages reports for it.
		/// </summary>
		private static IReportItem Cell(string name, string top, string left, string width) =>
			new ReportItemInstance(new ReportRenderingContext(), new GrapeCity.ActiveReports.PageReportModel.Rectangle { Name = name, Top = new Length(top), Left = new Length(left), Width = new Length(width), Height = new Length("0.5in") }, null);

		// No part of the library has a matrix of its own yet: this one has just a size and its data cells.
		private sealed class Matrix : IMatrix
		{
			public Matrix(Length width, Length height, params IReportItem[] cells)
			{
				Width = width;
				Height = height;
				DataCells = cells.ToItemCollection();
			}

			public IItemCollection<IReportItem> DataCells { get; }
			public string Name => "Matrix";
			public Length Top => Length.Empty;
			public Length Left => Length.Empty;
			public Length Width { get; }
			public Length Height { get; }
			public int ZIndex => 0;
			public IStyle Style => null;
			public IAction Action => NoAction.Instance;
			public bool Hidden => false;
			public string Bookmark => null;
			public string ToolTip => null;
			public TargetDeviceKind TargetDevice => TargetDeviceKind.All;
			public object GetService(System.Type serviceType) => null;
			public void Initialize(IDataScope dataContext, GrapeCity.ActiveReports.Extensibility.Rendering.IPropertyBag properties) { }
		}
	}
}
