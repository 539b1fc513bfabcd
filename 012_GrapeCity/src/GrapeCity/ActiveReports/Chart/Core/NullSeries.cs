using ActiveReports.Chart.Internal;

namespace GrapeCity.ActiveReports.Chart.Core
{
	/// <summary>
	/// A series with no points, held where no series is set.
	/// </summary>
	internal sealed class NullSeries : ISeriesData
	{
		public static readonly NullSeries Instance = new NullSeries();

		private NullSeries()
		{
		}

		public double this[int index] => double.NaN;

		public int FirstIndex => 0;

		public int LastIndex => 0;

		public bool IsPointNull(int index) => true;

		public bool IsPointEmpty(int index) => true;

		public bool IsEmpty => true;
	}
}
