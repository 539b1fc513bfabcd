/*
 * Renders a page report over an in-memory table to RDF, loads the result into a section document
 * and checks its pages, text, fonts and shapes. A second test merges two such documents page by
 * page, bookmarks each part's first page and exports the merge to PDF, which is read back with
 * PdfSharp. A report that offers no services produces no stream at all.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using GrapeCity.ActiveReports;
using GrapeCity.ActiveReports.Document;
using GrapeCity.ActiveReports.Document.Section;
using GrapeCity.ActiveReports.Export.Rdf;
using GrapeCity.ActiveReports.Rendering.IO;
using Xunit;

namespace Tests.Part009
{
	public class RdfRenderingTests
	{
		private static readonly string Template = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "Part009", "Sales.rdlx");

		/// <summary>
		/// The data source is supplied on request as a one-column table whose rows read prefix plus
		/// 1 up to rows.
		/// </summary>
		private static PageDocument Document(int rows, string prefix = "Row ")
		{
			var document = new PageDocument(new PageReport(new FileInfo(Template)));
			document.LocateDataSource += (sender, args) =>
			{
				var table = new DataTable();
				table.Columns.Add("Name", typeof(string));
				for (var i = 1; i <= rows; i++)
					table.Rows.Add(prefix + i);
				args.Data = table;
			};
			return document;
		}

		/// <summary>
		/// Renders into memory streams and loads the primary stream, so the test sees what a saved
		/// RDF file would hold.
		/// </summary>
		private static SectionDocument RenderAndLoad(PageDocument document)
		{
			var provider = new MemoryStreamProvider();
			document.Render(new RdfRenderingExtension(), provider, null);
			var loaded = new SectionDocument();
			using (var stream = provider.GetPrimaryStream().OpenStream())
				loaded.Load(stream);
			return loaded;
		}

		[Fact]
		public void ReportRenderedToRdfLoadsWithItsPagesTextAndEvaluationMark()
		{
			var document = RenderAndLoad(Document(80));

			// Eighty rows are more than one page holds, so the body spills onto further pages.
			Assert.True(document.Pages.Count > 1);
			var first = document.Pages[0];
			Assert.Equal(8.5f, first.Width);
			Assert.Equal(1f, first.Margins.Left);
			var texts = first.CanvasItems.OfType<DrawText2>().Select(t => t.Text).ToList();
			Assert.Contains("Sales", texts);
			Assert.Contains("Row 1", texts);
			var title = first.CanvasItems.OfType<DrawText2>().First(t => t.Text == "Sales");
			// The title starts at the 1-inch left margin; the last argument compares to three
			// decimal places.
			Assert.Equal(1f, title.Bounds.X, 3);
			Assert.Contains(first.Fonts, f => f.Bold && f.Size == 14);
			Assert.Contains(first.CanvasItems.OfType<ShapeItem>(), s => s.Type == CanvasType.DrawLine);
			// The evaluation text is required on every page, not only the first.
			Assert.All(document.Pages, p => Assert.Contains(p.CanvasItems.OfType<DrawText2>(), t => t.Text.StartsWith("Evaluation")));
			Assert.Contains("Row 80", document.Pages.Last().CanvasItems.OfType<DrawText2>().Select(t => t.Text));
		}

		[Fact]
		public void ReportsRenderedToRdfMergeIntoOnePdfInOrderWithABookmarkEach()
		{
			var merged = new SectionDocument();
			var firstPages = new System.Collections.Generic.List<int>();
			foreach (var name in new[] { "First", "Second" })
			{
				var part = RenderAndLoad(Document(60, name + " row "));
				part.Pages[0].AddBookmark(name, 0);
				// Page numbers are 1-based and are taken before the part's pages are added. With
				// three pages already merged, the next part starts on page 4.
				firstPages.Add(merged.Pages.Count + 1);
				merged.Pages.AddRange(part.Pages);
			}
			var file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".pdf");
			new GrapeCity.ActiveReports.Export.Pdf.Section.PdfExport().Export(merged, file);

			using (var pdf = PdfSharp.Pdf.IO.PdfReader.Open(file, PdfSharp.Pdf.IO.PdfDocumentOpenMode.Import))
			{
				Assert.Equal(merged.Pages.Count, pdf.PageCount);
				Assert.Equal(new[] { "First", "Second" }, pdf.Outlines.Select(o => o.Title));
			}
			Assert.Equal(new[] { ("First", firstPages[0]), ("Second", firstPages[1]) }, merged.Bookmarks.Select(b => (b.Label, b.PageNumber)));
			File.Delete(file);
		}

		[Fact]
		public void ReportWithNoLayoutEngineWritesNothing()
		{
			var provider = new MemoryStreamProvider();
			// NoServices answers null to every service request, so the extension has no layout
			// engine to use and the provider ends with no primary stream.
			new RdfRenderingExtension().Render(new NoServices(), provider);
			Assert.Null(provider.GetPrimaryStream());
		}

		private sealed class NoServices : GrapeCity.ActiveReports.Extensibility.Rendering.Components.IReport
		{
			public object GetService(Type serviceType) => null;
		}
	}
}
