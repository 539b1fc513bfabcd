/*
 * Narrows an element view to a series-point or point-data model. The result is non-null only when
 * queryInterface returns a non-null result and the view also implements the target interface;
 * otherwise it is null.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class ParallelModelConverter
    {
        public static ISeriesPointModel _toParallelSeriesModel(IElementView model)
        {
            return model.queryInterface(TextResources.DecodeText($"{0}/ffd0", 61374)) == null ? null : model as ISeriesPointModel;
        }

        public static IPointDataModel _toParallelPointModel(IElementView model)
        {
            return model.queryInterface(TextResources.DecodeText($"{0}/73a1", 59097)) == null ? null : model as IPointDataModel;
        }
    }
}
