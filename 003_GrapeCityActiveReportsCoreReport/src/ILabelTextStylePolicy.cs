/*
 * Picks the text style for a reference line label, and the owner interface builds that policy on
 * request.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal interface ILabelTextStylePolicy
	{
		IStyle2 _getTextStyle(TextStyle label, IReferenceLineView reference);
	}
	internal interface IReferenceLineLabelPolicyOwner : IInterfaceQuery
	{
		ILabelTextStylePolicy _buildReferenceLineLabelTextStylePolicy();
	}
}
