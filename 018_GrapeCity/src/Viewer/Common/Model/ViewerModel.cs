namespace GrapeCity.Viewer.Common.Model
{
	/// <summary>
	/// The state of a viewer: the report and document it holds, and which sidebar panes are shown and usable.
	/// </summary>
	public class ViewerModel : ActiveModel
	{
		private ReportModel _report = ReportModel.NullInstance;
		private DocumentModel _document = DocumentModel.NullInstance;
		private SidebarTabs _activeSidebarPane;
		private bool _isParamsPanelEnabled = true;
		private bool _isParamsPanelVisible = true;
		private bool _isTocVisible = true;
		private bool _isTocEnabled = true;
		private bool _isSearchPanelVisible = true;
		private bool _isSearchPanelEnabled = true;
		private bool _isThumbnailPanelVisible = true;
		private bool _isThumbnailPanelEnabled = true;

		public ReportModel Report
		{
			get => _report;
			set => SetProperty(ref _report, value ?? ReportModel.NullInstance);
		}

		public DocumentModel Document
		{
			get => _document;
			set => SetProperty(ref _document, value ?? DocumentModel.NullInstance);
		}

		public SidebarTabs ActiveSidebarPane
		{
			get => _activeSidebarPane;
			set => SetProperty(ref _activeSidebarPane, value);
		}

		public bool IsParamsPanelEnabled
		{
			get => _isParamsPanelEnabled;
			set => SetProperty(ref _isParamsPanelEnabled, value);
		}

		public bool IsParamsPanelVisible
		{
			get => _isParamsPanelVisible;
			set => SetProperty(ref _isParamsPanelVisible, value);
		}

		public bool IsTocVisible
		{
			get => _isTocVisible;
			set => SetProperty(ref _isTocVisible, value);
		}

		public bool IsTocEnabled
		{
			get => _isTocEnabled;
			set => SetProperty(ref _isTocEnabled, value);
		}

		public bool IsSearchPanelVisible
		{
			get => _isSearchPanelVisible;
			set => SetProperty(ref _isSearchPanelVisible, value);
		}

		public bool IsSearchPanelEnabled
		{
			get => _isSearchPanelEnabled;
			set => SetProperty(ref _isSearchPanelEnabled, value);
		}

		public bool IsThumbnailPanelVisible
		{
			get => _isThumbnailPanelVisible;
			set => SetProperty(ref _isThumbnailPanelVisible, value);
		}

		public bool IsThumbnailPanelEnabled
		{
			get => _isThumbnailPanelEnabled;
			set => SetProperty(ref _isThumbnailPanelEnabled, value);
		}
	}
}
