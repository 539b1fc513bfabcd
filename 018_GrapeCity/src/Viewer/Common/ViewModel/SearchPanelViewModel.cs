using System.Collections.ObjectModel;
using GrapeCity.Viewer.Common.Model;

namespace GrapeCity.Viewer.Common.ViewModel
{
	/// <summary>
	/// The search pane: its caption, the results of the last search and the command that clears them.
	/// </summary>
	public class SearchPanelViewModel : ActiveModel
	{
		private string _text;

		public SearchPanelViewModel(ViewerModel viewerModel, IApplicationContext applicationContext)
		{
			Clear = new DelegateCommand(_ => Results.Clear());
		}

		public string Text
		{
			get => _text;
			set => SetProperty(ref _text, value);
		}

		public ObservableCollection<SearchResultViewModel> Results { get; } = new ObservableCollection<SearchResultViewModel>();

		public IDelegateCommand Clear { get; }
	}
}
