/*
 * Runs a layout file from the test data through the viewer's report wrappers: loaded from a file
 * or a stream, taken over from a caller's SectionReport, or run in the isolated wrapper. Each run
 * is judged by the pages the ViewerModel receives. The first test also renders the page to a
 * bitmap and counts dark pixels under the title's bounds, so the text must be drawn and not only
 * placed.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using GrapeCity.ActiveReports.Document.Section;
using GrapeCity.ActiveReports.Viewer.Common.Internal;
using GrapeCity.Viewer.Common;
using GrapeCity.Viewer.Common.Implementation;
using GrapeCity.Viewer.Common.Model;
using Xunit;

namespace Tests.Part018
{
	public class RpxReportTests
	{
		[Theory]
		[InlineData(true)]
		[InlineData(false)]
		public async Task RpxLoadedFromFileOrStreamTakesItsParameterRunsAndItsPageIsShown(bool fromFile)
		{
			var path = Path.Combine(AppContext.BaseDirectory, "data", "Part018", "Greeting.rpx");
			var model = new ViewerModel();
			var report = new RpxReport(null, model);
			// Loading goes through the interface, so both its file path and its stream path are
			// exercised by the two theory cases.
			ILoadableFromFileAndStream loadable = report;
			if (fromFile)
				loadable.LoadFromFile(new FileInfo(path));
			else
				using (var stream = File.OpenRead(path))
					loadable.LoadFromStream(stream);
			model.Report = report;

			// The layout declares one parameter, so the report must not run on its own; the
			// parameter value is set before RunAsync and must appear in the title text.
			Assert.True(report.HasParameters);
			Assert.False(report.AutoRun);
			var customer = Assert.Single(report.Parameters);
			Assert.Equal("Customer", customer.Name);
			customer.Value = "Ann";
			await report.RunAsync();

			var view = Assert.IsType<SectionPageView>(Assert.Single(model.Document.Pages));
			Assert.Equal(new Size(8.5, 11), view.Size);
			var title = view.Page.CanvasItems.OfType<DrawText2>().Single(t => t.Lines.Contains("Orders of Ann")).Bounds;
			// Bounds are multiplied by the screen's dots per inch to get pixel ranges on the
			// cached bitmap; for example, at 96 dpi a title 2 wide spans 192 pixel columns.
			var bitmap = ((BitmapPageView)view.AsCachable(CacheFormat.Bitmap)).Bitmap;
			var dpi = GraphicsPageView.ScreenResolution;
			var dark = from x in Enumerable.Range((int)(title.Left * dpi.X), (int)(title.Width * dpi.X))
					   from y in Enumerable.Range((int)(title.Top * dpi.Y), (int)(title.Height * dpi.Y))
					   where bitmap.GetPixel(x, y).GetBrightness() < 0.5f
					   select x;
			// More than 50 pixels darker than half brightness inside the title's rectangle shows
			// that the text was painted.
			Assert.True(dark.Count() > 50, "the title left no dark pixels");

			// Refresh must put the parameter back to the layout's own value, which the test
			// expects to be everyone.
			report.Refresh();
			Assert.Equal("everyone", customer.Value);
		}

		// The run cancels the caller's report before it starts; the viewer's handler of that cancel must not stop the
		// run that follows.
		[Fact]
		public async Task ACallersReportRunsAgainAndAgainInTheViewer()
		{
			var report = new GrapeCity.ActiveReports.SectionReport();
			report.LoadLayout(Path.Combine(AppContext.BaseDirectory, "data", "Part018", "Greeting.rpx"));
			var model = new ViewerModel();
			var viewerReport = new RpxReport(null, model);
			viewerReport.LoadFromReport(report);

			// Twenty runs in a row must each end with exactly one page in the model.
			for (var i = 0; i < 20; i++)
			{
				await viewerReport.RunAsync();
				Assert.Single(model.Document.Pages);
			}
		}

		// Under Mono the report's domain is not set up from the test runner's shadow copy, so the report runs in
		// this domain, as IsolatedRpxReport does when it cannot set one up.
		[Fact]
		public async Task IsolatedRpxReportRunsTheReportWithItsParameter()
		{
			var model = new ViewerModel();
			var report = new IsolatedRpxReport(null, model);
			((ILoadableFromFileAndStream)report).LoadFromFile(new FileInfo(Path.Combine(AppContext.BaseDirectory, "data", "Part018", "Greeting.rpx")));
			Exception error = null;
			model.Error += (s, e) => error = e.GetException();
			// Single throws unless the layout has exactly one parameter, so this step also checks
			// the parameter count.
			report.Parameters.Single().Value = "Bob";

			await report.RunAsync();

			Assert.Null(error);
			var view = Assert.IsType<SectionPageView>(Assert.Single(model.Document.Pages));
			Assert.Contains("Orders of Bob", view.Page.CanvasItems.OfType<DrawText2>().SelectMany(t => t.Lines));
		}
	}
}
