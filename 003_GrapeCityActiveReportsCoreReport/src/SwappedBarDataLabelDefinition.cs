/*
 * Defines bar data labels for plots with swapped axes. It hands out the shared clone factory for
 * its label options and builds a SwappedBarDataLabelView for each plot view it is given.
 */
using GrapeCity.ActiveReports.Core.Rdl;
using G = GrapeCity.ActiveReports.Core.M;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class SwappedBarDataLabelDefinition : DataLabelViewBase<IBarDataLabel>
    {
        public SwappedBarDataLabelDefinition(IPlotDefinition2 a, IBarDataLabel b) : base(a, b)
        {
        }

        public override ICloneFactory<ILabelBase> _getDataLabelOptionCloneMarker()
        {
            // This is a single static instance, so every definition shares one factory.
            return SwappedBarDataLabelOptionCloneMaker._belroVanSwappedBarAlignmentDataLabelOptionCloneMarker;
        }

        public override IDataLabelView _buildLabelContainerView(IPlotViewBase a)
        {
            return new SwappedBarDataLabelView(a, this);
        }
    }
}
