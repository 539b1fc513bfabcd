/*
 * Supplies the plot data objects for cartesian plots: category-encoded data is wrapped in a
 * SeriesViewA and marker views in an OhlcSeriesBuilder, each built over the same data source and
 * plot definition.
 */
using GrapeCity.ActiveReports;
using GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class OverlayViewFactory : ViewFactoryBase, IPlotDataBuilder
    {
        public OverlayViewFactory()
        {
        }

        protected override IPlotData _buildCartesianCategoryData(ICartesianPlotDefinition plotDefinition, ICategoryEncodingDefinition categoryEncoding, IDataSource dataSource)
        {
            return new SeriesViewA(dataSource, plotDefinition, categoryEncoding);
        }

        protected override IPlotData _buildLinearData(ICartesianPlotDefinition plotDefinition, IDataSource dataSource)
        {
            // Linear data gets no plot data object from this factory; callers receive null.
            return null;
        }

        protected override IPlotData CreateMarkerView(ICartesianPlotDefinition plotDefinition, IDataSource dataSource)
        {
            return new OhlcSeriesBuilder(dataSource, plotDefinition);
        }
    }
}
