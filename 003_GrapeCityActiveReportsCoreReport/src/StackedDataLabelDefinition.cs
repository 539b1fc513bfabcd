/*
 * Data label definition for stacked bar series. It exposes its label layout through
 * _getBelrovanDataLabelOption and names a shared clone marker for that option. It builds a
 * ClusterLabelLayout container only for a cartesian bar series view that is stacked, and returns
 * null for any other plot view.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class StackedDataLabelDefinition : DataLabelViewBase<IDataLabelLayout>, IBelrovanDataLabelView, IDataLabelDefinition, IChartPluginHost, IAxisProvider, IPlotDefinitionHost
    {
        public StackedDataLabelDefinition(IPlotDefinition2 a, IDataLabelLayout b) : base(a, b) { }

        public IDataLabelLayout _getBelrovanDataLabelOption()
        {
            return labelOption;
        }

        public override ICloneFactory<ILabelBase> _getDataLabelOptionCloneMarker()
        {
            return DataLabelOptionCloner2._belrovanDataLabelOptionCloneMarker;
        }

        public override IDataLabelView _buildLabelContainerView(IPlotViewBase a)
        {
            if (a is ICartesianPlotView && a is IBarSeriesView)
            {
                var b = (IBarSeriesView)a;
                if (b._isStack())
                {
                    return new ClusterLabelLayout(b, this);
                }
            }
            return null;
        }
    }
}
