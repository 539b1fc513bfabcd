using System.Windows.Controls;
using System.Windows.Input;

namespace GrapeCity.ActiveReports.Framework.Behaviors
{
	/// <summary>
	/// Page Down at the bottom of a page shows the next page, Page Up at its top the previous one.
	/// </summary>
	public class DocumentBehavior : ScrollBehavior
	{
		protected override void OnAttached(ScrollViewer host) => host.PreviewKeyDown += OnKeyDown;

		protected override void OnDetaching(ScrollViewer host) => host.PreviewKeyDown -= OnKeyDown;

		private void OnKeyDown(object sender, KeyEventArgs e)
		{
			var viewModel = ViewModel;
			if (viewModel == null || Keyboard.Modifiers != ModifierKeys.None)
				return;
			var model = viewModel.Model;
			if (e.Key == Key.Next && HostObject.VerticalOffset >= HostObject.ScrollableHeight && model.CurrentPageIndex < model.Document.Pages.Count - 1)
			{
				model.CurrentPageIndex++;
				e.Handled = true;
			}
			else if (e.Key == Key.Prior && HostObject.VerticalOffset <= 0 && model.CurrentPageIndex > 0)
			{
				model.CurrentPageIndex--;
				e.Handled = true;
			}
		}
	}
}
