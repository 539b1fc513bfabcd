/*
 * Adds keyboard shortcuts to a WPF element. Each gesture gets its own RoutedCommand and a
 * CommandBinding on the element, which forwards execution to a toolbar command of the view model.
 * A shortcut is available only while its command can execute and toolbar.IsUIEnabled is true.
 * There are three groups: commands run with a null parameter, view-type commands run with fixed
 * parameters, and Ctrl+F, which toggles the sidebar search pane.
 */
using System.Windows;
using System.Windows.Input;
using GrapeCity.Viewer.Common;
using GrapeCity.Viewer.Common.Model;
using GrapeCity.Viewer.Common.ViewModel;

namespace GrapeCity.ActiveReports.Viewer.Wpf.Internal
{
	internal static class ViewerShortcuts
	{
		/// <summary>
		/// Binds shortcuts for the specified element.
		/// </summary>
		/// <param name="uiElement"></param>
		/// <param name="viewModel"></param>
		public static void BindShortcuts(this UIElement uiElement, ViewerViewModel viewModel)
		{
			var toolbar = viewModel.Toolbar;
			// Numpad and main-row keys both map to the zoom commands, so either keyboard layout
			// works. Key.Prior and Key.Next are Page Up and Page Down.
			var bindings = new System.Collections.Generic.Dictionary<KeyGesture, IDelegateCommand>
			{
				{new KeyGesture(Key.P, ModifierKeys.Control), toolbar.Print},
				{new KeyGesture(Key.Prior), toolbar.GoPreviousPage},
				{new KeyGesture(Key.Next), toolbar.GoNextPage},
				{new KeyGesture(Key.T, ModifierKeys.Control), toolbar.ToggleTOC},
				{new KeyGesture(Key.Home, ModifierKeys.Control), toolbar.GoFirstPage},
				{new KeyGesture(Key.End, ModifierKeys.Control), toolbar.GoLastPage},
				{new KeyGesture(Key.Right, ModifierKeys.Control), toolbar.GoHistoryNext},
				{new KeyGesture(Key.Left, ModifierKeys.Control), toolbar.GoHistoryBack},
				{new KeyGesture(Key.Add, ModifierKeys.Control), toolbar.ZoomIn},
				{new KeyGesture(Key.OemPlus, ModifierKeys.Control), toolbar.ZoomIn},
				{new KeyGesture(Key.Subtract, ModifierKeys.Control), toolbar.ZoomOut},
				{new KeyGesture(Key.OemMinus, ModifierKeys.Control), toolbar.ZoomOut},
				{new KeyGesture(Key.D0, ModifierKeys.Control), toolbar.ZoomReset},
				{new KeyGesture(Key.NumPad0, ModifierKeys.Control), toolbar.ZoomReset},
				{new KeyGesture(Key.F5), toolbar.RefreshReport},
				{new KeyGesture(Key.G, ModifierKeys.Control), toolbar.FocusOnPageNumber},
			};
			foreach (var command in bindings)
			{
				// A fresh RoutedCommand per gesture ties each binding to exactly one toolbar
				// command.
				var routedCommand = new RoutedCommand();
				routedCommand.InputGestures.Add(command.Key);
				// Copied to a local so each lambda keeps its own command.
				var commandData = command.Value;
				uiElement.CommandBindings.Add(new CommandBinding(routedCommand,
					(s, p) => { commandData.Execute(null); },
					(s, p) => p.CanExecute = commandData.CanExecute(null) && toolbar.IsUIEnabled));
			}
			// Pairs each command with the parameter passed to both Execute and CanExecute. All
			// three call SetViewType, with multiple-page, single-page, or custom view with
			// arguments 2 and 2.
			var extraBindings = new System.Collections.Generic.Dictionary<KeyGesture, System.Collections.Generic.KeyValuePair<IDelegateCommand, object>>
			{
				{
					new KeyGesture(Key.M, ModifierKeys.Control),
					new System.Collections.Generic.KeyValuePair<IDelegateCommand, object>(toolbar.SetViewType, new ViewTypeParameters(ViewType.MultiplePages))
				},
				{
					new KeyGesture(Key.S, ModifierKeys.Control),
					new System.Collections.Generic.KeyValuePair<IDelegateCommand, object>(toolbar.SetViewType, new ViewTypeParameters(ViewType.SinglePage))
				},
				{
					new KeyGesture(Key.I, ModifierKeys.Control),
					new System.Collections.Generic.KeyValuePair<IDelegateCommand, object>(toolbar.SetViewType, new ViewTypeParameters(ViewType.Custom, 2, 2))
				}
			};
			foreach (var command in extraBindings)
			{
				var routedCommand = new RoutedCommand();
				routedCommand.InputGestures.Add(command.Key);
				var commandData = command.Value;
				uiElement.CommandBindings.Add(new CommandBinding(routedCommand,
					(s, p) => { commandData.Key.Execute(commandData.Value); },
					(s, p) => p.CanExecute = commandData.Key.CanExecute(commandData.Value) && toolbar.IsUIEnabled));
			}
			// Ctrl+F only flips SidebarSearchPaneActive and checks nothing beyond IsUIEnabled.
			var routedCommandF = new RoutedCommand();
			routedCommandF.InputGestures.Add(new KeyGesture(Key.F, ModifierKeys.Control));
			uiElement.CommandBindings.Add(new CommandBinding(routedCommandF,
				(s, p) => { toolbar.SidebarSearchPaneActive = !toolbar.SidebarSearchPaneActive; },
				(s, p) => p.CanExecute = toolbar.IsUIEnabled));
		}
	}
}
