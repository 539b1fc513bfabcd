using GrapeCity.ActiveReports;
using GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class OverlayViewFactory : ViewFactoryBase, IPlotDataBuilder
    {
        public OverlayViewFactory()
        {
        }

        protected override IPlotData __n8b9794607bbcacfe485db95b(ICartesianPlotDefinition plotDefinition, ICategoryEncodingDefinition categoryEncoding, IDataSource dataSource)
        {
            return new SeriesViewA(dataSource, plotDefinition, categoryEncoding);
        }

        protected override IPlotData __n54f6c2c8befae0d0c8ac7725(ICartesianPlotDefinition plotDefinition, IDataSource dataSource)
        {
            return null;
        }

        protected override IPlotData CreateMarkerView(ICartesianPlotDefinition plotDefinition, IDataSource dataSource)
        {
            return new OhlcSeriesBuilder(dataSource, plotDefinition);
        }
    }
}
