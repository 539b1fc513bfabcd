/*
 * Gives the thumbnails pane the pages of the viewer model's current document; because Pages reads
 * through Document each time, a change of Pages is raised whenever the model's Document is
 * replaced.
 */
using GrapeCity.Viewer.Common.Implementation;
using GrapeCity.Viewer.Common.Model;

namespace GrapeCity.Viewer.Common.ViewModel
{
	/// <summary>
	/// The thumbnails pane: the pages of the viewer's document.
	/// </summary>
	public class ThumbnailsViewModel : ActiveModel
	{
		private readonly ViewerModel _viewerModel;

		public ThumbnailsViewModel(ViewerModel viewerModel, IApplicationContext applicationContext)
		{
			_viewerModel = viewerModel;
			_viewerModel.Listen(m => m.Document, () => RaisePropertyChanged(() => Pages));
		}

		public INotificationCollection<PageView> Pages => _viewerModel.Document.Pages;
	}
}
