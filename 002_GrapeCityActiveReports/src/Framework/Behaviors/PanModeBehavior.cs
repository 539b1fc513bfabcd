/*
 * Pans by mouse capture: the press records the pointer and the scroll offsets, each move scrolls
 * by how far the pointer has travelled since that press, and the release ends the drag; a set
 * _start marks a drag in progress.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace GrapeCity.ActiveReports.Framework.Behaviors
{
	/// <summary>
	/// Dragging with the left button moves the page in its view.
	/// </summary>
	public class PanModeBehavior : ScrollBehavior
	{
		private Point? _start;
		private Point _startOffset;

		protected override void OnAttached(ScrollViewer host)
		{
			host.PreviewMouseLeftButtonDown += OnDown;
			host.PreviewMouseMove += OnMove;
			host.PreviewMouseLeftButtonUp += OnUp;
		}

		protected override void OnDetaching(ScrollViewer host)
		{
			host.PreviewMouseLeftButtonDown -= OnDown;
			host.PreviewMouseMove -= OnMove;
			host.PreviewMouseLeftButtonUp -= OnUp;
			// Drops a drag cut short by detaching, so a later move does nothing.
			_start = null;
		}

		private void OnDown(object sender, MouseButtonEventArgs e)
		{
			_start = e.GetPosition(HostObject);
			_startOffset = new Point(HostObject.HorizontalOffset, HostObject.VerticalOffset);
			HostObject.CaptureMouse();
			e.Handled = true;
		}

		private void OnMove(object sender, MouseEventArgs e)
		{
			if (_start == null)
				return;
			var position = e.GetPosition(HostObject);
			// Offsets move against the pointer: dragging 30 right from a horizontal offset of 100
			// scrolls to 70.
			HostObject.ScrollToHorizontalOffset(_startOffset.X - (position.X - _start.Value.X));
			HostObject.ScrollToVerticalOffset(_startOffset.Y - (position.Y - _start.Value.Y));
		}

		private void OnUp(object sender, MouseButtonEventArgs e)
		{
			if (_start == null)
				return;
			_start = null;
			HostObject.ReleaseMouseCapture();
			e.Handled = true;
		}
	}
}
