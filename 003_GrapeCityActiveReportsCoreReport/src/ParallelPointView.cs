/*
 * Point view for parallel series that adds nothing to CategoryPointLocator, which supplies the
 * location the polyline reads.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class ParallelPointView : CategoryPointLocator<IParallelSeriesView, IParallelPointDataModel>
	{
		public ParallelPointView(IParallelSeriesView seriesView, ICategoryValue categoryValue, IParallelPointDataModel pointData, IPointStyleBuilder styleBuilder)
			: base(seriesView, categoryValue, pointData, styleBuilder)
		{
		}
	}
}
