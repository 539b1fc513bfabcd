using GrapeCity.ActiveReports.Chart;

namespace ActiveReports.Chart.Internal
{
	/// <summary>
	/// A group of values laid out over a number of places of a chart.
	/// </summary>
	internal sealed class GroupItem : IItemCollection
	{
		/// <summary>The layout of the group.</summary>
		internal readonly GroupLayout Layout = new GroupLayout();

		public int Count => 0;

		public object this[int index] => null;

		internal sealed class GroupLayout
		{
			public ISharpGraph Chart { get; private set; }

			public int Size { get; private set; }

			/// <summary>Lays the group out over the given number of places of the chart.</summary>
			public void LayOut(ISharpGraph chart, int size)
			{
				Chart = chart;
				Size = size;
			}
		}
	}
}
