/*
 * Read-only series values by index, with index bounds and checks for null and empty points.
 */
namespace ActiveReports.Chart.Internal
{
	internal interface ISeriesData
	{
		double this[int index] { get; }

		int FirstIndex { get; }

		int LastIndex { get; }

		bool IsPointNull(int index);

		bool IsPointEmpty(int index);

		bool IsEmpty { get; }
	}
}
