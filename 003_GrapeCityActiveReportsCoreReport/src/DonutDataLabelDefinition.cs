/*
 * Ties a plot definition and a pie label option to donut labeling. Option clones come from the
 * shared DonutDataLabelOptionCloneMaker instance, and each plot view gets a DonutDataLabelView as
 * its label container.
 */
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	class DonutDataLabelDefinition : DataLabelViewBase<IPieDataLabel>
	{
		public DonutDataLabelDefinition(IPlotDefinition2 definition, IPieDataLabel option) : base(definition, option) { }

		public override ICloneFactory<ILabelBase> _getDataLabelOptionCloneMarker() { return DonutDataLabelOptionCloneMaker._belroVanDonutFlippingDataLabelOptionCloneMarker; }

		public override IDataLabelView _buildLabelContainerView(IPlotViewBase plotView) { return new DonutDataLabelView(plotView, this); }
	}
}
