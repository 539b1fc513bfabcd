using System.Windows.Controls;
using GrapeCity.Viewer.Common.ViewModel;

namespace GrapeCity.ActiveReports.Framework.Behaviors
{
	/// <summary>
	/// A way the page view answers the mouse or keyboard, attached to the scroll viewer that shows the page while
	/// it is enabled; it works on the view model that the scroll viewer is bound to.
	/// </summary>
	public abstract class ScrollBehavior
	{
		private ScrollViewer _hostObject;
		private bool _isEnabled;
		private bool _attached;

		public ScrollViewer HostObject
		{
			get => _hostObject;
			set
			{
				if (_hostObject == value)
					return;
				Detach();
				_hostObject = value;
				Attach();
			}
		}

		public bool IsEnabled
		{
			get => _isEnabled;
			set
			{
				_isEnabled = value;
				if (value)
					Attach();
				else
					Detach();
			}
		}

		protected SinglePageViewModel ViewModel => HostObject?.DataContext as SinglePageViewModel;

		private void Attach()
		{
			if (_attached || !_isEnabled || _hostObject == null)
				return;
			OnAttached(_hostObject);
			_attached = true;
		}

		private void Detach()
		{
			if (!_attached)
				return;
			OnDetaching(_hostObject);
			_attached = false;
		}

		protected abstract void OnAttached(ScrollViewer host);

		protected abstract void OnDetaching(ScrollViewer host);
	}
}
