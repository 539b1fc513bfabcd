/*
 * Contract that computes minimum and maximum values for series data through out parameters.
 */
namespace ActiveReports.Chart.Internal
{
	internal interface IRangeCalculator
	{
		void CalculateRange(ISeriesData data, out double min, out double max);
	}
}
