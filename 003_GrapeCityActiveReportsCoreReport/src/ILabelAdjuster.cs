/*
 * Groups label helpers: an adjuster takes a shape view with a rectangle and bounds, and the
 * trendline policies supply the expression text style.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal interface ILabelAdjuster
	{
		void adjustLabel(IShapeView refView, IRectangle rect, IRectangle bounds);
	}
	internal interface ITrendlineTextStylePolicy
	{
		IStyle2 _getTextStyle(TextStyle series, TrendlineOverlay2 trendline);
	}
	internal interface ITrendlineLabelPolicyOwner : IInterfaceQuery
	{
		ITrendlineTextStylePolicy _buildTrendlineExpressionTextStylePolicy();
	}
}
