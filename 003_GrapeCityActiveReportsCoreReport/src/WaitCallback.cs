/*
 * Loading callback contracts: a loadable reports completion and loads with a callback taking an
 * ILoadable, and a waitable loads a loadable and waits with a callback.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal delegate void LoadCallback(ILoadable loadable);

	internal delegate void WaitCallback(IWaitable waitable);

	internal interface ILoadable
	{
		bool _isCompleted();

		void _load(LoadCallback callback);
	}

	internal interface IWaitable
	{
		bool completed { get; }

		void load(ILoadable loadable);

		void wait(WaitCallback callback);
	}
}
