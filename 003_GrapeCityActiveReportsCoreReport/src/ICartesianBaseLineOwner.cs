/*
 * A cartesian group view that also provides its base line source.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal interface ICartesianBaseLineOwner : ICartesianGroupView, IView, IInterfaceQuery
	{
		IBaseLineSource _getBaseLine();
	}
}
