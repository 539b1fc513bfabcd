using System.Windows.Controls;
using System.Windows.Input;

namespace GrapeCity.ActiveReports.Framework.Behaviors
{
	/// <summary>
	/// Turning the mouse wheel past the bottom of a page shows the next page from its top; past the top, the
	/// previous page.
	/// </summary>
	public class NavigationBehavior : ScrollBehavior
	{
		protected override void OnAttached(ScrollViewer host) => host.PreviewMouseWheel += OnWheel;

		protected override void OnDetaching(ScrollViewer host) => host.PreviewMouseWheel -= OnWheel;

		private void OnWheel(object sender, MouseWheelEventArgs e)
		{
			var viewModel = ViewModel;
			if (viewModel == null || (Keyboard.Modifiers & ModifierKeys.Control) != 0)
				return;
			var model = viewModel.Model;
			if (e.Delta < 0 && HostObject.VerticalOffset >= HostObject.ScrollableHeight && model.CurrentPageIndex < model.Document.Pages.Count - 1)
			{
				model.CurrentPageIndex++;
				e.Handled = true;
			}
			else if (e.Delta > 0 && HostObject.VerticalOffset <= 0 && model.CurrentPageIndex > 0)
			{
				model.CurrentPageIndex--;
				e.Handled = true;
			}
		}
	}
}
