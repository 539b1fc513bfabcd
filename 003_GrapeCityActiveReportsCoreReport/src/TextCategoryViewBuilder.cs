namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    // View builder of the text categories coordinate system (TextCategoryDefinition): its view is the category axis
    // system view, which the mirrored text categories view extends.
    internal class TextCategoryViewBuilder : ICoordinateSystemViewBuilder
    {
        public static readonly TextCategoryViewBuilder _viewBuilder = new TextCategoryViewBuilder();

        public ICoordinateSystemView _buildCoordinateSystemView(IPlotView plotView, ICoordinateSystemDefinition definition)
        {
            return new CategoryAxisSystemView(plotView, definition);
        }
    }
}
