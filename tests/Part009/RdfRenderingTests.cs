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

		private static PageDocument Document(int rows)
		{
			var document = new PageDocument(new PageReport(new FileInfo(Template)));
			document.LocateDataSource += (sender, args) =>
			{
				var table = new DataTable();
				table.Columns.Add("Name", typeof(string));
				for (var i = 1; i <= rows; i++)
					table.Rows.Add("Row " + i);
				args.Data = table;
			};
			return document;
		}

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

			Assert.True(document.Pages.Count > 1);
			var first = document.Pages[0];
			Assert.Equal(8.5f, first.Width);
			Assert.Equal(1f, first.Margins.Left);
			var texts = first.CanvasItems.OfType<DrawText2>().Select(t => t.Text).ToList();
			Assert.Contains("Sales", texts);
			Assert.Contains("Row 1", texts);
			var title = first.CanvasItems.OfType<DrawText2>().First(t => t.Text == "Sales");
			Assert.Equal(1f, title.Bounds.X, 3);
			Assert.Contains(first.Fonts, f => f.Bold && f.Size == 14);
			Assert.Contains(first.CanvasItems.OfType<ShapeItem>(), s => s.Type == CanvasType.DrawLine);
			Assert.All(document.Pages, p => Assert.Contains(p.CanvasItems.OfType<DrawText2>(), t => t.Text.StartsWith("Evaluation")));
			Assert.Contains("Row 80", document.Pages.Last().CanvasItems.OfType<DrawText2>().Select(t => t.Text));
		}

		[Fact]
		public void ReportWithNoLayoutEngineWritesNothing()
		{
			var provider = new MemoryStreamProvider();
			new RdfRenderingExtension().Render(new NoServices(), provider);
			Assert.Null(provider.GetPrimaryStream());
		}

		private sealed class NoServices : GrapeCity.ActiveReports.Extensibility.Rendering.Components.IReport
		{
			public object GetService(Type serviceType) => null;
		}
	}
}
