/*
 * Checks how SidebarViewModel follows a ViewerModel. A new document fills the thumbnail pages and
 * builds a table of contents from the page bookmarks. The model's report and document decide which
 * panes show and which tab is active, and a report's parameter update can move the active tab off
 * Parameters.
 */
using System.Collections.Generic;
using System.Linq;
using GrapeCity.ActiveReports.Document;
using GrapeCity.ActiveReports.Document.Section;
using GrapeCity.Viewer.Common;
using GrapeCity.Viewer.Common.Model;
using GrapeCity.Viewer.Common.ViewModel;
using Xunit;

namespace Tests.Part018
{
	public class SidebarViewModelTests
	{
		/// <summary>
		/// Builds one letter-size page per bookmark, each carrying its bookmark; a backslash nests
		/// a bookmark, so Sales\East and Sales\West give one Sales node with children on pages 0
		/// and 1.
		/// </summary>
		private static SectionDocument Document(params string[] bookmarks)
		{
			var document = new SectionDocument();
			foreach (var bookmark in bookmarks)
			{
				var page = new Page { Width = 8.5f, Height = 11 };
				page.AddBookmark(bookmark, 1);
				document.Pages.Add(page);
			}
			return document;
		}

		/// <summary>
		/// A minimal report with parameter lists; Update calls the base's parameters update
		/// notification so that the sidebar rereads Parameters.
		/// </summary>
		private sealed class ParameterizedReport : ReportModel, IParameterizedReport
		{
			public IList<IReportParameter> Parameters { get; } = new List<IReportParameter>();
			public IList<IReportParameter> HiddenParameters { get; } = new List<IReportParameter>();
			public void Refresh() { }
			public void Update() => OnParametersUpdate();
		}

		[Fact]
		public void SidebarListsThePagesAndTableOfContentsOfASectionDocument()
		{
			var model = new ViewerModel();
			var sidebar = new SidebarViewModel(null, model);
			var changed = new List<string>();
			sidebar.PropertyChanged += (s, e) => changed.Add(e.PropertyName);
			Assert.False(sidebar.TocPanelVisible);

			model.Document = new DocumentModel(Document("Sales\\East", "Sales\\West"));

			Assert.Equal(2, sidebar.ThumbnailsPane.Pages.Count);
			Assert.Equal(new Size(8.5, 11), sidebar.ThumbnailsPane.Pages[1].Size);
			var sales = Assert.Single(sidebar.Toc.Nodes);
			Assert.Equal("Sales", sales.Label);
			Assert.Equal(new[] { "East", "West" }, sales.Select(n => n.Label));
			Assert.Equal(new[] { 0, 1 }, sales.Select(n => n.PageIndex));
			Assert.True(sidebar.TocPanelVisible);
			Assert.Contains(nameof(SidebarViewModel.TocPanelVisible), changed);
		}

		[Fact]
		public void ContentsWithoutNestedEntriesStayHiddenAndTheDefaultTabIsTheFirstVisiblePane()
		{
			var model = new ViewerModel { IsThumbnailPanelVisible = false };
			var sidebar = new SidebarViewModel(null, model);

			// Setting the sidebar's flag to false is expected to leave the model's IsTocVisible
			// true.
			sidebar.TocPanelVisible = false;
			Assert.True(model.IsTocVisible);
			// With thumbnails hidden and no document contents yet, the new report must make Search
			// the default tab.
			model.Report = new ReportModel();
			Assert.Equal(SidebarTabs.Search, sidebar.ActiveTab);

			// After a document with one bookmark and a new report, Toc is expected at tab index 1;
			// an index of 7, past the tabs, leaves the active tab unchanged.
			model.Document = new DocumentModel(Document("Only"));
			model.Report = new ReportModel();
			Assert.Equal(SidebarTabs.Toc, sidebar.ActiveTab);
			Assert.Equal(1, sidebar.ActiveTabIndex);
			sidebar.ActiveTabIndex = 7;
			Assert.Equal(SidebarTabs.Toc, sidebar.ActiveTab);
		}

		[Fact]
		public void ParametersTabIsLeftWhenTheReportNoLongerTakesParameters()
		{
			var model = new ViewerModel();
			var sidebar = new SidebarViewModel(null, model);
			var report = new ParameterizedReport();
			// A single null entry makes the list non-empty, which is enough for the sidebar to
			// show the parameters panel.
			report.Parameters.Add(null);
			model.Report = report;
			Assert.True(sidebar.ParamsPanelVisible);
			sidebar.ActiveTab = SidebarTabs.Parameters;

			// Emptying the list and raising the update must move the active tab from Parameters to
			// Thumbs and hide the panel; setting the panel flag to false afterwards leaves the
			// model's IsParamsPanelVisible true.
			report.Parameters.Clear();
			report.Update();

			Assert.Equal(SidebarTabs.Thumbs, sidebar.ActiveTab);
			Assert.False(sidebar.ParamsPanelVisible);
			sidebar.ParamsPanelVisible = false;
			Assert.True(model.IsParamsPanelVisible);
		}
	}
}
