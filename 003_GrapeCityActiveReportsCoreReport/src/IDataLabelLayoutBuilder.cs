/*
 * Builds a data label layouter for a given plot view base.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal interface IDataLabelLayoutBuilder : IInterfaceQuery
	{
		IDataLabelLayouter _buildDataLabelLayout(IPlotViewBase cartesianPlotDefinition);
	}
}
