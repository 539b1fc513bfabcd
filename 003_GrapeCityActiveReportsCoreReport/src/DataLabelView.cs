/*
 * A callout data-label definition that supplies DataLabelOptionCloner's shared clone marker and,
 * for each plot view, creates a DataLabelViewFactory bound to this definition.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class DataLabelView : DataLabelViewBase<ICalloutLabel>, IDataLabelDefinition, IChartPluginHost, IAxisProvider, IPlotDefinitionHost
	{
		public DataLabelView(IPlotDefinition2 plot, ICalloutLabel option)
			: base(plot, option)
		{
		}

		public override ICloneFactory<ILabelBase> _getDataLabelOptionCloneMarker()
		{
			return DataLabelOptionCloner._defaultCloneMarker;
		}

		public override IDataLabelView _buildLabelContainerView(IPlotViewBase plotView)
		{
			return new DataLabelViewFactory(plotView, this);
		}
	}
}
