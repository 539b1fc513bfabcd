/*
 * Chooses the label view for a sankey plot view. An XY plot gets the XY node text builder, and a
 * radial plot gets the radial node label builder. Any other mark gets null.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    using GrapeCity.DataVisualization;

    internal class SankeyLabelContainer : DataLabelViewBase<DataLabelOptions2>, ISankeyLabelContainer
    {
        public SankeyLabelContainer(ISankeyPlotDataModel container, DataLabelOptions2 definition) : base(container, definition) { }
        public override IDataLabelView _buildLabelContainerView(IPlotViewBase mark) { if (mark is ISankeyXyPlotView) return new LabelContainerView<ISankeyXyPlotView>((ISankeyXyPlotView)mark, this, new NodeTextLabelViewBuilder()); if (mark is ISankeyRadialPlotView) return new LabelContainerView<ISankeyRadialPlotView>((ISankeyRadialPlotView)mark, this, new NodeLabelViewBuilder()); return null; }
    }
}
