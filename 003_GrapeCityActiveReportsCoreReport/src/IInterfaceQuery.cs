/*
 * Lets callers ask an object for another interface by string name.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal partial interface IInterfaceQuery
	{
		IInterfaceQuery queryInterface(string kls);
	}
}
