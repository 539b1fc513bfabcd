using GrapeCity.ActiveReports.Rendering.Components.ToC;
using GrapeCity.Viewer.Common.Model;

namespace GrapeCity.Viewer.Common.ViewModel
{
	/// <summary>
	/// The table of contents pane: the entries of the viewer's document.
	/// </summary>
	public class TocViewModel : ActiveModel
	{
		private readonly ViewerModel _viewerModel;

		public TocViewModel(ViewerModel viewerModel)
		{
			_viewerModel = viewerModel;
			_viewerModel.Listen(m => m.Document, () => RaisePropertyChanged(() => Nodes));
		}

		/// <summary>
		/// The top-level entries, each holding its nested ones.
		/// </summary>
		public TocTreeNode Nodes => _viewerModel.Document.Bookmarks;
	}
}
