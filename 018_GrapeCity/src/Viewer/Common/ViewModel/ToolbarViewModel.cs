using System;
using System.Collections.Generic;
using GrapeCity.ActiveReports;
using GrapeCity.Viewer.Common.Model;

namespace GrapeCity.Viewer.Common.ViewModel
{
	/// <summary>
	/// The viewer's toolbar: printing, page navigation with a history of the pages visited, zoom, view type and
	/// the sidebar's contents and search panes. Refreshing the report and going to the page number box are asked
	/// of the window that hosts the viewer.
	/// </summary>
	public class ToolbarViewModel : ActiveModel
	{
		private const double ZoomStep = 1.25;
		private const double MinZoom = 0.1;
		private const double MaxZoom = 10;

		private readonly ViewerModel _model;
		private readonly List<int> _history = new List<int> { 0 };
		private int _historyPosition;
		private bool _isUIEnabled = true;

		public ToolbarViewModel(ViewerModel model)
		{
			_model = model;
			_model.Listen(m => m.Document, () =>
			{
				_history.Clear();
				_history.Add(0);
				_historyPosition = 0;
				_model.CurrentPageIndex = 0;
			});
			_model.Listen(m => m.ActiveSidebarPane, () => RaisePropertyChanged(() => SidebarSearchPaneActive));
			Print = new DelegateCommand(_ => PrintExtension.Print(_model.Document.Source), _ => _model.Document.Source != null && PageCount > 0);
			GoFirstPage = new DelegateCommand(_ => GoTo(0), _ => _model.CurrentPageIndex > 0);
			GoPreviousPage = new DelegateCommand(_ => GoTo(_model.CurrentPageIndex - 1), _ => _model.CurrentPageIndex > 0);
			GoNextPage = new DelegateCommand(_ => GoTo(_model.CurrentPageIndex + 1), _ => _model.CurrentPageIndex < PageCount - 1);
			GoLastPage = new DelegateCommand(_ => GoTo(PageCount - 1), _ => _model.CurrentPageIndex < PageCount - 1);
			GoHistoryBack = new DelegateCommand(_ => MoveInHistory(-1), _ => _historyPosition > 0);
			GoHistoryNext = new DelegateCommand(_ => MoveInHistory(1), _ => _historyPosition < _history.Count - 1);
			ToggleTOC = new DelegateCommand(_ => _model.ActiveSidebarPane = _model.ActiveSidebarPane == SidebarTabs.Toc ? SidebarTabs.None : SidebarTabs.Toc);
			ZoomIn = new DelegateCommand(_ => _model.Zoom = Math.Min(MaxZoom, _model.Zoom * ZoomStep), _ => _model.Zoom < MaxZoom);
			ZoomOut = new DelegateCommand(_ => _model.Zoom = Math.Max(MinZoom, _model.Zoom / ZoomStep), _ => _model.Zoom > MinZoom);
			ZoomReset = new DelegateCommand(_ => _model.Zoom = 1);
			RefreshReport = new DelegateCommand(_ => RefreshRequested?.Invoke(this, EventArgs.Empty), _ => _model.Report != ReportModel.NullInstance);
			FocusOnPageNumber = new DelegateCommand(_ => FocusOnPageNumberRequested?.Invoke(this, EventArgs.Empty));
			SetViewType = new DelegateCommand(parameter =>
			{
				var view = (ViewTypeParameters)parameter;
				_model.ViewRows = view.Rows;
				_model.ViewColumns = view.Columns;
				_model.ViewType = view.ViewType;
			}, parameter => parameter is ViewTypeParameters);
		}

		private int PageCount => _model.Document.Pages.Count;

		/// <summary>
		/// Shows the page and puts it in the history, after the page shown; the pages that were ahead of it in the
		/// history are dropped.
		/// </summary>
		private void GoTo(int pageIndex)
		{
			if (pageIndex < 0 || pageIndex >= PageCount)
				return;
			_history.RemoveRange(_historyPosition + 1, _history.Count - _historyPosition - 1);
			_history.Add(pageIndex);
			_historyPosition = _history.Count - 1;
			_model.CurrentPageIndex = pageIndex;
		}

		private void MoveInHistory(int step)
		{
			_historyPosition += step;
			_model.CurrentPageIndex = _history[_historyPosition];
		}

		public IDelegateCommand Print { get; }
		public IDelegateCommand GoFirstPage { get; }
		public IDelegateCommand GoPreviousPage { get; }
		public IDelegateCommand GoNextPage { get; }
		public IDelegateCommand GoLastPage { get; }
		public IDelegateCommand GoHistoryBack { get; }
		public IDelegateCommand GoHistoryNext { get; }
		public IDelegateCommand ToggleTOC { get; }
		public IDelegateCommand ZoomIn { get; }
		public IDelegateCommand ZoomOut { get; }
		public IDelegateCommand ZoomReset { get; }
		public IDelegateCommand RefreshReport { get; }
		public IDelegateCommand FocusOnPageNumber { get; }
		public IDelegateCommand SetViewType { get; }

		/// <summary>
		/// Raised by <see cref="RefreshReport"/>: the hosting window runs the report again.
		/// </summary>
		public event EventHandler RefreshRequested;

		/// <summary>
		/// Raised by <see cref="FocusOnPageNumber"/>: the hosting window puts the focus in its page number box.
		/// </summary>
		public event EventHandler FocusOnPageNumberRequested;

		/// <summary>
		/// Whether the user can work the viewer (not while a report is being loaded, for instance).
		/// </summary>
		public bool IsUIEnabled
		{
			get => _isUIEnabled;
			set => SetProperty(ref _isUIEnabled, value);
		}

		/// <summary>
		/// Whether the search pane is the active sidebar pane; switching it off leaves no pane active.
		/// </summary>
		public bool SidebarSearchPaneActive
		{
			get => _model.ActiveSidebarPane == SidebarTabs.Search;
			set => _model.ActiveSidebarPane = value ? SidebarTabs.Search : SidebarTabs.None;
		}
	}
}
