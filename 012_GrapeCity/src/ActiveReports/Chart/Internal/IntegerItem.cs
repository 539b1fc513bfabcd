using GrapeCity.ActiveReports.Chart;

namespace ActiveReports.Chart.Internal
{
	/// <summary>
	/// A Y value, by its place, of the point being built; it sets no point count.
	/// </summary>
	internal sealed class IntegerItem : IItemCollection, IPointDataHandler
	{
		private readonly int valueIndex;
		private PointData point;

		public IntegerItem(int valueIndex)
		{
			this.valueIndex = valueIndex;
		}

		public int Count => 0;

		public object this[int index]
		{
			get
			{
				if (point == null || point.YValues == null || valueIndex < 0 || valueIndex >= point.YValues.Length)
					return null;
				return point.YValues[valueIndex];
			}
		}

		public void SetPoint(PointData point)
		{
			this.point = point;
		}
	}
}
