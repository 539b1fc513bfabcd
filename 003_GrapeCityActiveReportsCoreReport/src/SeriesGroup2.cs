/*
 * Holds one run of legend items that share a plot definition while GroupReversedItems reorders
 * them. It keeps that definition, the number of kept items before the first member, which fixes
 * where the run is spliced back in, and the member list.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class SeriesGroup2
    {
        private IPlotDefinition2 _plotDefinition;
        private int _startIndex;
        private System.Collections.Generic.List<ILegendItemView> _members;

        public SeriesGroup2(IPlotDefinition2 plotDefinition, int startIndex, System.Collections.Generic.List<ILegendItemView> members)
        {
            PlotDefinition = plotDefinition;
            StartIndex = startIndex;
            // The caller's list is stored, not a copy, so items pushed to that list after
            // construction appear in Members.
            Members = members;
        }

        public IPlotDefinition2 PlotDefinition
        {
            get { return _plotDefinition; }
            private set { _plotDefinition = value; }
        }

        public int StartIndex
        {
            get { return _startIndex; }
            private set { _startIndex = value; }
        }

        public System.Collections.Generic.List<ILegendItemView> Members
        {
            get { return _members; }
            private set { _members = value; }
        }
    }
}
