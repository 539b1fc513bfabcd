namespace GrapeCity.Viewer.Common
{
	/// <summary>
	/// A point, or a pair of resolutions (dots per inch across and down).
	/// </summary>
	public struct Point
	{
		public Point(double x, double y)
		{
			X = x;
			Y = y;
		}

		public double X { get; }

		public double Y { get; }

		public static bool operator ==(Point a, Point b) => a.X == b.X && a.Y == b.Y;

		public static bool operator !=(Point a, Point b) => !(a == b);

		public override bool Equals(object obj) => obj is Point p && p == this;

		public override int GetHashCode() => X.GetHashCode() ^ Y.GetHashCode();
	}
}
