using GrapeCity.Viewer.Common.Model;

namespace GrapeCity.Viewer.Common.ViewModel
{
	/// <summary>
	/// The parameters pane: its caption, and the report's parameters.
	/// </summary>
	public class ParametersViewModel : ActiveModel
	{
		private readonly ViewerModel _viewerModel;
		private string _text;

		public ParametersViewModel(ViewerModel viewerModel)
		{
			_viewerModel = viewerModel;
		}

		public string Text
		{
			get => _text;
			set => SetProperty(ref _text, value);
		}

		/// <summary>
		/// Gives the report's parameters back their default values.
		/// </summary>
		public void Refresh() => (_viewerModel.Report as IParameterizedReport)?.Refresh();
	}
}
