/*
 * Data label definition for floating labels on swapped-axes bars. It exposes its box label option,
 * supplies the cloner used to copy that option, and builds a FloatingLabelContainerView tied to
 * itself for each plot view.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{

internal class SwappedBarFloatingLabel : DataLabelViewBase<IBoxLabel>, ISwappedBarLabelView, IDataLabelDefinition, IChartPluginHost, IAxisProvider, IPlotDefinitionHost
{
	public SwappedBarFloatingLabel(IPlotDefinition2 plot, IBoxLabel option)
		: base(plot, option)
	{
	}

	public IBoxLabel _getBelrovanSwappedBarFloatingDataLabelOption()
	{
		return labelOption;
	}

	public override ICloneFactory<ILabelBase> _getDataLabelOptionCloneMarker()
	{
		return SwappedBarFloatingLabelCloner._belroVanSwappedBarFloatingDataLabelOptionCloneMarker;
	}

	public override IDataLabelView _buildLabelContainerView(IPlotViewBase plotView)
	{
		return new FloatingLabelContainerView(plotView, this);
	}
}
}
