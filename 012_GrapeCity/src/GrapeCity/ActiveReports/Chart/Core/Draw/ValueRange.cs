/*
 * Serves consecutive numbers as series data, each index giving start plus that index.
 */
using ActiveReports.Chart.Internal;

namespace GrapeCity.ActiveReports.Chart.Core.Draw
{
	/// <summary>
	/// The values start, start + 1, ... below end, as a series.
	/// </summary>
	internal sealed class ValueRange : ISeriesData
	{
		private readonly double start;
		private readonly double end;

		public ValueRange(double start, double end)
		{
			this.start = start;
			this.end = end;
		}

		public double this[int index] => start + index;

		public int FirstIndex => 0;

		/// <summary>
		/// This is the truncated count of values: start 2 and end 5 give 3, so indexes 0..2 yield
		/// 2, 3 and 4, and points outside them count as null.
		/// </summary>
		public int LastIndex => (int)(end - start);

		public bool IsPointNull(int index) => index < 0 || index >= LastIndex;

		public bool IsPointEmpty(int index) => IsPointNull(index);

		public bool IsEmpty => LastIndex <= 0;
	}
}
