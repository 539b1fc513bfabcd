/*
 * The delegate form of a one-argument boolean test over T0.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal delegate bool IPredicateFilter<T0>(T0 a);
}
