/*
 * Runs a stub report through the viewer and checks two outcomes. The stub's document load adds
 * three letter-size pages, or throws when Fail is set. The report is attached to a ViewerModel and
 * run, then the test checks the pages the model shows and the exception that the model's Error
 * event passes on.
 */
using System;
using System.IO;
using GrapeCity.ActiveReports.Document;
using GrapeCity.ActiveReports.Document.Section;
using GrapeCity.Viewer.Common.Model;
using GrapeCity.Viewer.Common.Model.PageSetup;
using Xunit;

namespace Tests.Part018
{
	public class ReportRunTests
	{
		private sealed class ThreePageReport : RdfDocumentReportBase
		{
			public ThreePageReport(IDocumentConsumer model) : base(null, model) { }
			public bool Fail { get; set; }
			public override void Load(IDocumentLoader loader) { }
			internal override ReportPageSettings PageSettings => null;
			protected override void GracefullyStopReportLoading() { }
			/// <summary>
			/// Each run creates a new SectionDocument and stores it in Document, so the test can
			/// compare the model's document source with that same instance.
			/// </summary>
			protected override SectionDocument CreateDocument() => Document = new SectionDocument();

			protected override void LoadDocument(SectionDocument document)
			{
				if (Fail)
					throw new InvalidDataException("no data");
				for (var i = 0; i < 3; i++)
					document.Pages.Add(new Page { Width = 8.5f, Height = 11 });
			}
		}

		[Fact]
		public async System.Threading.Tasks.Task ARunReportHandsItsPagesToTheViewerAndAFailedRunItsError()
		{
			var model = new ViewerModel();
			Exception error = null;
			model.Error += (s, e) => error = e.GetException();
			// NumberOfPages is 2 while the load adds 3 pages, so the assertion below expects the
			// viewer to show only the first two.
			var report = new ThreePageReport(model) { NumberOfPages = 2 };
			model.Report = report;

			await report.RunAsync();

			Assert.Same(report.Document, model.Document.Source);
			Assert.Equal(2, model.Document.Pages.Count);
			Assert.Null(error);

			// The same report runs again with Fail set, and the Error handler keeps the last
			// exception it was given, which must be the one the load threw.
			report.Fail = true;
			await report.RunAsync();
			Assert.IsType<InvalidDataException>(error);
		}
	}
}
