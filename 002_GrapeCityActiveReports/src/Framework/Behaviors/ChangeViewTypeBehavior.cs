using System.Windows.Controls;
using System.Windows.Input;
using GrapeCity.Viewer.Common.Model;

namespace GrapeCity.ActiveReports.Framework.Behaviors
{
	/// <summary>
	/// Zooming out with Ctrl and the mouse wheel past the smallest zoom switches to the view of several pages.
	/// </summary>
	public class ChangeViewTypeBehavior : ScrollBehavior
	{
		protected override void OnAttached(ScrollViewer host) => host.PreviewMouseWheel += OnWheel;

		protected override void OnDetaching(ScrollViewer host) => host.PreviewMouseWheel -= OnWheel;

		private void OnWheel(object sender, MouseWheelEventArgs e)
		{
			var viewModel = ViewModel;
			if (viewModel == null || e.Delta >= 0 || (Keyboard.Modifiers & ModifierKeys.Control) == 0)
				return;
			if (viewModel.Model.Zoom <= MouseWheelZoomBehavior.MinZoom)
			{
				viewModel.Model.ViewType = ViewType.MultiplePages;
				e.Handled = true;
			}
		}
	}
}
