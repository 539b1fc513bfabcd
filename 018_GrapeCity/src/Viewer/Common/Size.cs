namespace GrapeCity.Viewer.Common
{
	/// <summary>
	/// A size; the size of a page is in inches.
	/// </summary>
	public struct Size
	{
		public Size(double width, double height)
		{
			Width = width;
			Height = height;
		}

		public double Width { get; }

		public double Height { get; }

		public static bool operator ==(Size a, Size b) => a.Width == b.Width && a.Height == b.Height;

		public static bool operator !=(Size a, Size b) => !(a == b);

		public override bool Equals(object obj) => obj is Size s && s == this;

		public override int GetHashCode() => Width.GetHashCode() ^ Height.GetHashCode();
	}
}
