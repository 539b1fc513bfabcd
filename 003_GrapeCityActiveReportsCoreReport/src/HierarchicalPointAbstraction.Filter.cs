namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal abstract partial class HierarchicalPointAbstraction<TChartHierarchicalState, TParentView>
    {
        /// <summary>A node is filtered out with its parent: when the parent node's view is filtered, so is this one.</summary>
        private bool __isMeasureFilteredFromParentView() => _parentPointView != null && _parentPointView._isFiltered();
    }
}
