using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using GrapeCity.Viewer.Common.Model;

namespace GrapeCity.Viewer.Common.ViewModel
{
	/// <summary>
	/// The view that shows one page at a time: the page shown, its zoom, the mouse mode, the highlighted places
	/// and the scroll position, which the view hands in through its getter and setter.
	/// </summary>
	public class SinglePageViewModel : ViewTypeViewModel
	{
		private MouseMode _mouseMode;
		private bool _isUIEnabled = true;
		private bool _scrollbarEnabled = true;
		private bool _repositionPage = true;
		private bool _isDashboard;
		private Rect _scrollArea;
		private Func<Point> _getScrollPosition;
		private Action<Point> _setScrollPosition;

		public SinglePageViewModel(ViewerModel model)
			: base(model)
		{
			model.Listen(m => m.Document, () =>
			{
				RaisePropertyChanged(() => Document);
				RaisePropertyChanged(() => PageView);
			});
			model.Listen(m => m.CurrentPageIndex, () => RaisePropertyChanged(() => PageView));
			model.Listen(m => m.Zoom, () => RaisePropertyChanged(() => Zoom));
		}

		public DocumentModel Document => Model.Document;

		/// <summary>
		/// The page shown, or null when the document has none.
		/// </summary>
		public PageView PageView => Model.CurrentPageIndex >= 0 && Model.CurrentPageIndex < Document.Pages.Count ? Document.Pages[Model.CurrentPageIndex] : null;

		public double Zoom => Model.Zoom;

		public MouseMode MouseMode
		{
			get => _mouseMode;
			set => SetProperty(ref _mouseMode, value);
		}

		public bool IsUIEnabled
		{
			get => _isUIEnabled;
			set => SetProperty(ref _isUIEnabled, value);
		}

		public bool ScrollbarEnabled
		{
			get => _scrollbarEnabled;
			set => SetProperty(ref _scrollbarEnabled, value);
		}

		/// <summary>
		/// Whether a new page is shown from its top-left corner.
		/// </summary>
		public bool RepositionPage
		{
			get => _repositionPage;
			set => SetProperty(ref _repositionPage, value);
		}

		/// <summary>
		/// A dashboard's pages are shown without a border.
		/// </summary>
		public bool IsDashboard
		{
			get => _isDashboard;
			set => SetProperty(ref _isDashboard, value);
		}

		/// <summary>
		/// The area of the page that the view scrolls to.
		/// </summary>
		public Rect ScrollArea
		{
			get => _scrollArea;
			set
			{
				_scrollArea = value;
				RaisePropertyChanged(() => ScrollArea);
			}
		}

		public ObservableCollection<HighlightPage> Highlight { get; } = new ObservableCollection<HighlightPage>();

		/// <summary>
		/// The highlighted places of the page shown, or null.
		/// </summary>
		public HighlightPage HighlightPage => Highlight.FirstOrDefault(page => page.PageIndex == Model.CurrentPageIndex);

		public Color SearchResultForeColor { get; set; } = SystemColors.Highlight;

		public Color SearchResultBackColor { get; set; } = Color.FromArgb(64, SystemColors.Highlight);

		public void SetScrollPositionGetter(Func<Point> getter) => _getScrollPosition = getter;

		public void SetScrollPositionSetter(Action<Point> setter) => _setScrollPosition = setter;

		/// <summary>
		/// The view's scroll offset, through the getter and setter it handed in.
		/// </summary>
		public Point ScrollPosition
		{
			get => _getScrollPosition?.Invoke() ?? new Point();
			set => _setScrollPosition?.Invoke(value);
		}
	}
}
