using System;
using System.Collections.Generic;

namespace GrapeCity.Viewer.Common
{
	/// <summary>
	/// Subscriptions and other objects that end together: disposing the collection disposes each and empties it.
	/// </summary>
	public class DisposablesCollection : List<IDisposable>, IDisposable
	{
		public void Dispose()
		{
			foreach (var item in this)
				item?.Dispose();
			Clear();
		}
	}
}
