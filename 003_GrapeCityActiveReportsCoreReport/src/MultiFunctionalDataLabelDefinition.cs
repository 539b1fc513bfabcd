/*
 * Data label definition for multi-functional options: it hands out the shared
 * MultiFunctionalDataLabelOptionCloneMaker for copying label options, and builds a
 * MultiFunctionalDataLabelView over a plot view with itself as that view's definition.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class MultiFunctionalDataLabelDefinition : DataLabelViewBase<IMultiFunctionalDataLabelOption>
    {
        public MultiFunctionalDataLabelDefinition(IPlotDefinition2 plotDefinition, IMultiFunctionalDataLabelOption labelOption)
        : base(plotDefinition, labelOption)
        { }

        public override ICloneFactory<ILabelBase> _getDataLabelOptionCloneMarker()
        {
            return MultiFunctionalDataLabelOptionCloneMaker._multiFunctionalDataLabelOptionCloneMarker;
        }

        public override IDataLabelView _buildLabelContainerView(IPlotViewBase plotView)
        {
            return new MultiFunctionalDataLabelView(plotView, this);
        }
    }
}
