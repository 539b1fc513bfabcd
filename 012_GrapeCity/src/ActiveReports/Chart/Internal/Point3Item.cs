namespace ActiveReports.Chart.Internal
{
	/// <summary>
	/// A constant point of three coordinates, the same at every index.
	/// </summary>
	internal sealed class Point3Item : IItemCollection
	{
		private readonly double[] coordinates;

		public Point3Item(double x, double y, double z)
		{
			coordinates = new[] { x, y, z };
		}

		public int Count => 1;

		public object this[int index] => coordinates;
	}
}
