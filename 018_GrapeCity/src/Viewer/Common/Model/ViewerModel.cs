using System;
using System.IO;

namespace GrapeCity.Viewer.Common.Model
{
	/// <summary>
	/// The state of a viewer: the report and document it holds, and which sidebar panes are shown and usable.
	/// </summary>
	public class ViewerModel : ActiveModel, IDocumentConsumer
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
		private int _currentPageIndex;
		private double _zoom = 1;
		private ViewType _viewType;
		private int _viewRows = 1;
		private int _viewColumns = 1;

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
	
		/// <summary>
		/// The page shown (0-based).
		/// </summary>
		public int CurrentPageIndex
		{
			get => _currentPageIndex;
			set => SetProperty(ref _currentPageIndex, value);
		}

		/// <summary>
		/// Zoom factor of the pages shown; 1 is their size.
		/// </summary>
		public double Zoom
		{
			get => _zoom;
			set => SetProperty(ref _zoom, value);
		}

		public ViewType ViewType
		{
			get => _viewType;
			set => SetProperty(ref _viewType, value);
		}

		/// <summary>
		/// Rows and columns of pages of the custom view.
		/// </summary>
		public int ViewRows
		{
			get => _viewRows;
			set => SetProperty(ref _viewRows, value);
		}

		public int ViewColumns
		{
			get => _viewColumns;
			set => SetProperty(ref _viewColumns, value);
		}

		/// <summary>
		/// Raised with an error that the viewer met while loading or showing the document.
		/// </summary>
		public event EventHandler<ErrorEventArgs> Error;

		public void SetDocument(DocumentModel document) => Document = document;

		public void HandleError(Exception exception) => Error?.Invoke(this, new ErrorEventArgs(exception));
	}
}
