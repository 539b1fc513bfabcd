using System;

namespace GrapeCity.ActiveReports.Internal
{
	internal sealed partial class DataProviderSectionHandler
	{
		/// <summary>
		/// Runs the action; any of the three exceptions it throws is dropped.
		/// </summary>
		private static void Suppress<T1, T2, T3>(Action action)
			where T1 : Exception where T2 : Exception where T3 : Exception
		{
			try
			{
				action();
			}
			catch (Exception e) when (e is T1 || e is T2 || e is T3)
			{
			}
		}
	}
}
