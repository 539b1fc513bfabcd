using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace GrapeCity.Viewer.Common.Implementation
{
	/// <summary>
	/// A list of the model that tells its listeners when it changes.
	/// </summary>
	public class NotificationCollection<T> : ObservableCollection<T>, INotificationCollection<T>
	{
		public NotificationCollection()
		{
		}

		public NotificationCollection(IEnumerable<T> items)
			: base(items)
		{
		}
	}
}
