using System;
using System.Windows;
using GrapeCity.Viewer.Common.ViewModel;

namespace GrapeCity.ActiveReports.Viewer.Wpf
{
	/// <summary>
	/// A pane of the viewer's sidebar: whether it is shown and usable, its caption, and what it does on a refresh
	/// or clear; each pane keeps these in the viewer's view model.
	/// </summary>
	public abstract class SidebarPanel : DependencyObject, IDisposable
	{
		internal SidebarPanel(ViewerViewModel viewerViewModel)
		{
			ViewerViewModel = viewerViewModel;
		}

		internal ViewerViewModel ViewerViewModel { get; }

		protected internal abstract bool VisibleRuntime { get; set; }

		protected internal abstract bool EnabledRuntime { get; set; }

		public abstract string Text { get; set; }

		public abstract void Dispose();

		/// <summary>
		/// Brings the pane up to date with the document; a pane with nothing to update does nothing.
		/// </summary>
		public virtual void Refresh()
		{
		}

		/// <summary>
		/// Clears what the pane holds; a pane with nothing to clear does nothing.
		/// </summary>
		public virtual void Clear()
		{
		}
	}
}
