/*
 * Drives the toolbar commands of a ViewerViewModel over a four-page document. Page moves are
 * recorded in a history that GoHistoryBack and GoHistoryNext walk, and a new move after going back
 * drops the entries ahead. Loading an empty document resets the page index and disables history,
 * last-page navigation and printing.
 */
using GrapeCity.ActiveReports.Document;
using GrapeCity.ActiveReports.Document.Section;
using GrapeCity.Viewer.Common.Model;
using GrapeCity.Viewer.Common.ViewModel;
using Xunit;

namespace Tests.Part018
{
	public class ToolbarViewModelTests
	{
		[Fact]
		public void PagesVisitedAreRetracedThroughTheHistoryAndANewVisitDropsThePagesAhead()
		{
			var document = new SectionDocument();
			for (var i = 0; i < 4; i++)
				document.Pages.Add(new Page { Width = 8.5f, Height = 11 });
			var model = new ViewerModel();
			var toolbar = new ViewerViewModel(model, null).Toolbar;
			model.Document = new DocumentModel(document);

			Assert.False(toolbar.GoPreviousPage.CanExecute(null));
			// The visits go from page 0 to 3 to 2, so going back twice returns first to 3 and then
			// to 0, the start of the history.
			toolbar.GoLastPage.Execute(null);
			toolbar.GoPreviousPage.Execute(null);
			Assert.Equal(2, model.CurrentPageIndex);

			toolbar.GoHistoryBack.Execute(null);
			Assert.Equal(3, model.CurrentPageIndex);
			toolbar.GoHistoryBack.Execute(null);
			Assert.Equal(0, model.CurrentPageIndex);
			Assert.False(toolbar.GoHistoryBack.CanExecute(null));

			// Moving to page 1 from the history's start drops the entries for pages 3 and 2, so
			// history next is disabled until back is used again.
			toolbar.GoNextPage.Execute(null);
			Assert.False(toolbar.GoHistoryNext.CanExecute(null));
			toolbar.GoHistoryBack.Execute(null);
			toolbar.GoHistoryNext.Execute(null);
			Assert.Equal(1, model.CurrentPageIndex);

			toolbar.SetViewType.Execute(new ViewTypeParameters(ViewType.Custom, 2, 3));
			Assert.Equal((ViewType.Custom, 2, 3), (model.ViewType, model.ViewRows, model.ViewColumns));
			model.Document = new DocumentModel(new SectionDocument());
			Assert.Equal(0, model.CurrentPageIndex);
			Assert.False(toolbar.GoHistoryBack.CanExecute(null) || toolbar.GoLastPage.CanExecute(null) || toolbar.Print.CanExecute(null));
		}
	}
}
