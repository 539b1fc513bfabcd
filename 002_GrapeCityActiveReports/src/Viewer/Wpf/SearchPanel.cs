using System.ComponentModel;
using System.Linq.Expressions;
using System.Threading;
using System.Windows;
using GrapeCity.Viewer.Common;
using GrapeCity.Viewer.Common.Model;
using GrapeCity.Viewer.Common.ViewModel;

namespace GrapeCity.ActiveReports.Viewer.Wpf
{
	/// <summary>
	/// Represents UI-panel of search.
	/// </summary>
	[DesignTimeVisible(false)]
	public sealed class SearchPanel : SidebarPanel
	{
		/// <summary>
		/// Initialize new instance of the <see cref="SearchPanel"/> class.
		/// </summary>
		/// <param name="viewerViewModel"></param>
		/// <param name="context"></param>
		internal SearchPanel(ViewerViewModel viewerViewModel, SynchronizationContext context)
			: base(viewerViewModel)
		{
			// Same threading rule as the parameters panel: values are set on the UI context only
			// when they differ.
			_listeners.Add(viewerViewModel.Sidebar.Listen(m => m.SearchPanelVisible, () => {
				if (viewerViewModel.Sidebar.SearchPanelVisible != Visible)
				{
					context.Send(a => Visible = viewerViewModel.Sidebar.SearchPanelVisible, null);
				}
			}));
			_listeners.Add(viewerViewModel.Sidebar.Listen(m => m.SearchPanelEnabled, () => {
				if (viewerViewModel.Sidebar.SearchPanelEnabled != Enabled)
				{
					context.Send(a => Enabled = viewerViewModel.Sidebar.SearchPanelEnabled, null);
				}
			}));
			Text = WpfResources.SearchPanel_Title;
		}

		private readonly DisposablesCollection _listeners = new DisposablesCollection();

		/// <summary>
		/// Destroyes instance.
		/// </summary>
		public override void Dispose()
		{
			_listeners.Dispose();
		}

		protected internal override bool VisibleRuntime
		{
			get { return ViewerViewModel.Sidebar.SearchPanelVisible; }
			set { ViewerViewModel.Sidebar.SearchPanelVisible = value; }
		}

		protected internal override bool EnabledRuntime
		{
			get { return ViewerViewModel.Sidebar.SearchPanelEnabled; }
			set { ViewerViewModel.Sidebar.SearchPanelEnabled = value; }
		}

		/// <summary> Clears results of previous search operation. </summary>
		public override void Clear()
		{
			ViewerViewModel.Sidebar.SearchPane.Clear.Execute(null);
		}

		/// <summary>
		/// Identifies <see cref="SearchPanel.Visible"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty VisibleProperty =
			DependencyProperty.Register("Visible", 
				typeof(bool), typeof(SearchPanel),
				new PropertyMetadata(true, OnVisible));

		/// <summary>
		/// Pushes the value to the model; if the model keeps a different value, the property is
		/// reset to it.
		/// </summary>
		private static void OnVisible(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var panel = (SearchPanel)d;
			var p = (bool)e.NewValue;
			panel.VisibleRuntime = p;
			if (panel.VisibleRuntime != p)
			{
				panel.Visible = panel.VisibleRuntime;
			}
		}

		/// <summary>
		/// Gets or sets whether panel be shown in the sidebar.
		/// </summary>
		[DefaultValue(true)]
		public bool Visible
		{
			get { return (bool) GetValue(VisibleProperty); }
			set { SetValue(VisibleProperty, value); }
		}

		/// <summary>
		/// Identifies <see cref="SearchPanel.Enabled"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty EnabledProperty =
			DependencyProperty.Register("Enabled", 
				typeof(bool), typeof(SearchPanel),
				new PropertyMetadata(true, OnEnabled));

		/// <summary>
		/// Same reconcile rule as the visibility callback; the default here is true, unlike the
		/// parameters panel.
		/// </summary>
		private static void OnEnabled(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var panel = (SearchPanel)d;
			var p = (bool)e.NewValue;
			panel.EnabledRuntime = p;
			if (panel.EnabledRuntime != p)
			{
				panel.Enabled = panel.EnabledRuntime;
			}
		}

		/// <summary>
		/// Gets or sets whether panel be shown in the sidebar.
		/// </summary>
		[DefaultValue(true)]
		public bool Enabled
		{
			get { return (bool) GetValue(EnabledProperty); }
			set { SetValue(EnabledProperty, value); }
		}

		/// <summary>
		/// Gets or sets text of the panel.
		/// </summary>
		[DefaultValue("")]
		public override string Text
		{
			get { return ViewerViewModel.Sidebar.SearchPane.Text; }
			set { ViewerViewModel.Sidebar.SearchPane.Text = value; }
		}
	}
}
