using System;
using System.Windows;
using System.Windows.Controls;

namespace GrapeCity.ActiveReports.Framework
{
	/// <summary>
	/// Shows its content in a scroll viewer (the template part "ScrollViewer"): scrolls to a place, back to the
	/// top-left corner, and shows or hides its scroll bars.
	/// </summary>
	[TemplatePart(Name = ScrollViewerPart, Type = typeof(ScrollViewer))]
	public class ZoomView : ContentControl
	{
		private const string ScrollViewerPart = "ScrollViewer";
		private bool _scrollbarEnabled = true;

		public ZoomView()
		{
			DefaultStyleKey = typeof(ZoomView);
		}

		/// <summary>
		/// Raised once the template is applied, when <see cref="ScrollViewer"/> is known.
		/// </summary>
		public new event EventHandler ApplyTemplate;

		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
			ScrollViewer = GetTemplateChild(ScrollViewerPart) as ScrollViewer;
			UpdateScrollbars();
			ApplyTemplate?.Invoke(this, EventArgs.Empty);
		}

		public ScrollViewer ScrollViewer { get; private set; }

		public bool ScrollbarEnabled
		{
			get => _scrollbarEnabled;
			set
			{
				_scrollbarEnabled = value;
				UpdateScrollbars();
			}
		}

		private void UpdateScrollbars()
		{
			if (ScrollViewer == null)
				return;
			var visibility = _scrollbarEnabled ? ScrollBarVisibility.Auto : ScrollBarVisibility.Hidden;
			ScrollViewer.HorizontalScrollBarVisibility = visibility;
			ScrollViewer.VerticalScrollBarVisibility = visibility;
		}

		public void ResetScroll() => ScrollViewer?.ScrollToHome();

		/// <summary>
		/// Scrolls so that the area (in WPF units of the content) starts at the top-left corner.
		/// </summary>
		public void ScrollTo(GrapeCity.Viewer.Common.Rect area) => ScrollOffset = new GrapeCity.Viewer.Common.Point(area.Left, area.Top);

		public GrapeCity.Viewer.Common.Point ScrollOffset
		{
			get => ScrollViewer == null ? new GrapeCity.Viewer.Common.Point() : new GrapeCity.Viewer.Common.Point(ScrollViewer.HorizontalOffset, ScrollViewer.VerticalOffset);
			set
			{
				ScrollViewer?.ScrollToHorizontalOffset(value.X);
				ScrollViewer?.ScrollToVerticalOffset(value.Y);
			}
		}
	}
}
