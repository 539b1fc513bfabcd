/*
 * A position that also exposes the style it is drawn with.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal interface ICurvePointView : IPosition
	{
		IStyle2 _getStyle();
	}
}
