/*
 * Adds nothing to ConstrainedLabelPlacer; it fixes the point-view type to IParallelSymbolPointView
 * and forwards all constructor arguments to the base.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class ParallelSeriesView : ConstrainedLabelPlacer<IParallelSymbolPointView>
    {
        public ParallelSeriesView(IParallelSymbolPointView theObject, ITextHolder textHolder, DataLabelOptions2 items) : base(theObject, textHolder, items)
        {
        }
    }
}
