using System;
using System.Windows.Controls;
using System.Windows.Input;

namespace GrapeCity.ActiveReports.Framework.Behaviors
{
	/// <summary>
	/// The mouse wheel with Ctrl held zooms the page in (wheel away) or out (wheel toward the user).
	/// </summary>
	public class MouseWheelZoomBehavior : ScrollBehavior
	{
		internal const double ZoomStep = 1.25;
		internal const double MinZoom = 0.1;
		private const double MaxZoom = 10;

		protected override void OnAttached(ScrollViewer host) => host.PreviewMouseWheel += OnWheel;

		protected override void OnDetaching(ScrollViewer host) => host.PreviewMouseWheel -= OnWheel;

		private void OnWheel(object sender, MouseWheelEventArgs e)
		{
			var viewModel = ViewModel;
			if (viewModel == null || (Keyboard.Modifiers & ModifierKeys.Control) == 0)
				return;
			var model = viewModel.Model;
			model.Zoom = e.Delta > 0 ? Math.Min(MaxZoom, model.Zoom * ZoomStep) : Math.Max(MinZoom, model.Zoom / ZoomStep);
			e.Handled = true;
		}
	}
}
