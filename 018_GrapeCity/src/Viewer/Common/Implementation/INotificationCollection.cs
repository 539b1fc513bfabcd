using System.Collections.Generic;
using System.Collections.Specialized;

namespace GrapeCity.Viewer.Common.Implementation
{
	/// <summary>
	/// A read-only list that tells its listeners when it changes.
	/// </summary>
	public interface INotificationCollection<out T> : IReadOnlyList<T>, INotifyCollectionChanged
	{
	}
}
