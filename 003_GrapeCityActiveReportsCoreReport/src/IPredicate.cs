/*
 * Tests one item of type T0 and returns a bool.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal interface IPredicate<T0>
	{
		bool predicate(T0 point);
	}
}
