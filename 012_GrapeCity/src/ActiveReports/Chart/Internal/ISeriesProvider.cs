/*
 * Contract that returns a chart item for an integer index.
 */
namespace ActiveReports.Chart.Internal
{
	internal interface ISeriesProvider
	{
		ChartItem GetItem(int index);
	}
}
