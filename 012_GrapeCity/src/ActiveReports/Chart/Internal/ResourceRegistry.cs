using System;
using System.Collections.Generic;

namespace ActiveReports.Chart.Internal
{
	/// <summary>
	/// The resource classes registered for description lookups, each once.
	/// </summary>
	internal static class ResourceRegistry
	{
		private static readonly List<Type> registered = new List<Type>();

		public static void RegisterResources(Type resourceClass)
		{
			lock (registered)
			{
				if (!registered.Contains(resourceClass))
					registered.Add(resourceClass);
			}
		}
	}
}
