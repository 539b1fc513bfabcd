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
	/// Represents UI-panel of parameters.
	/// </summary>
	[DesignTimeVisible(false)]
	public sealed class ParametersPanel : SidebarPanel
	{
		/// <summary>
		/// Initialize new instance of the <see cref="ParametersPanel"/> class.
		/// </summary>
		/// <param name="viewerViewModel"></param>
		/// <param name="context"></param>
		internal ParametersPanel(ViewerViewModel viewerViewModel, SynchronizationContext context)
			: base(viewerViewModel)
		{
			// Model changes may arrive on another thread; the property is set through the UI
			// context, and only when it differs, to avoid a redundant round trip back into the
			// model.
			_listeners.Add(viewerViewModel.Sidebar.Listen(m => m.ParamsPanelVisible, () => {
				if (viewerViewModel.Sidebar.ParamsPanelVisible != Visible)
				{
					// Send blocks until the UI thread has applied the value.
					context.Send(a => Visible = viewerViewModel.Sidebar.ParamsPanelVisible, null);
				}
			}));
			_listeners.Add(viewerViewModel.Sidebar.Listen(m => m.ParamsPanelEnabled, () => {
				if (viewerViewModel.Sidebar.ParamsPanelEnabled != Enabled)
				{
					context.Send(a => Enabled = viewerViewModel.Sidebar.ParamsPanelEnabled, null);
				}
			}));
			Text = WpfResources.ParametersPanel_Title;
		}

		private readonly DisposablesCollection _listeners = new DisposablesCollection();

		/// <summary>
		/// Destroyes instance.
		/// </summary>
		public override void Dispose()
		{
			// Unsubscribes from the model so the panel is no longer kept alive or updated after
			// disposal.
			_listeners.Dispose();
		}

		protected internal override bool VisibleRuntime
		{
			get { return ViewerViewModel.Sidebar.ParamsPanelVisible; }
			set { ViewerViewModel.Sidebar.ParamsPanelVisible = value; }
		}

		protected internal override bool EnabledRuntime
		{
			get { return ViewerViewModel.Sidebar.ParamsPanelEnabled; }
			set { ViewerViewModel.Sidebar.ParamsPanelEnabled = value; }
		}

		/// <summary>
		/// Updates parameters values from document parameters.
		/// </summary>
		public override void Refresh()
		{
			ViewerViewModel.Sidebar.ParamsViewModel.Refresh();
		}

		/// <summary>
		/// Identifies <see cref="ParametersPanel.Visible"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty VisibleProperty =
			DependencyProperty.Register("Visible",
				typeof(bool), typeof(ParametersPanel),
				new PropertyMetadata(false, OnVisible));

		/// <summary>
		/// The new value is pushed to the model first. If the model refuses it, the property is set
		/// back to the model's value, so the two never stay out of step.
		/// </summary>
		private static void OnVisible(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var panel = (ParametersPanel) d;
			var p = (bool) e.NewValue;
			panel.VisibleRuntime = p;
			if (panel.VisibleRuntime != p)
			{
				panel.Visible = panel.VisibleRuntime;
			}
		}

		/// <summary>
		/// Gets or sets whether panel be shown in the sidebar.
		/// </summary>
		[DefaultValue(false)]
		public bool Visible
		{
			get { return (bool) GetValue(VisibleProperty); }
			set { SetValue(VisibleProperty, value); }
		}

		/// <summary>
		/// Identifies <see cref="ParametersPanel.Enabled"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty EnabledProperty =
			DependencyProperty.Register("Enabled",
				typeof(bool), typeof(ParametersPanel),
				new PropertyMetadata(false, OnEnabled));

		/// <summary>
		/// Same write-then-reconcile rule as the visibility callback.
		/// </summary>
		private static void OnEnabled(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var panel = (ParametersPanel) d;
			var p = (bool) e.NewValue;
			panel.EnabledRuntime = p;
			if (panel.EnabledRuntime != p)
			{
				panel.Enabled = panel.EnabledRuntime;
			}
		}

		/// <summary>
		/// Gets or sets whether panel be shown in the sidebar.
		/// </summary>
		[DefaultValue(false)]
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
			get { return ViewerViewModel.Sidebar.ParamsViewModel.Text; }
			set { ViewerViewModel.Sidebar.ParamsViewModel.Text = value; }
		}
	}
}
