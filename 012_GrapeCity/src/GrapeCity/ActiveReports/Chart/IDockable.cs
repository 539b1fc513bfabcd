/*
 * Internal contract that reports a docking side and the chart area an item docks into.
 */
namespace GrapeCity.ActiveReports.Chart
{
	internal interface IDockable
	{
		DockType Docking { get; }

		ChartArea DockArea { get; }
	}
}
