namespace GrapeCity.Viewer.Common
{
	/// <summary>
	/// A rectangle: its left, top, width and height.
	/// </summary>
	public struct Rect
	{
		public Rect(double left, double top, double width, double height)
		{
			Left = left;
			Top = top;
			Width = width;
			Height = height;
		}

		public double Left { get; }

		public double Top { get; }

		public double Width { get; }

		public double Height { get; }

		/// <summary>
		/// The rectangle with its position and size multiplied by the factor.
		/// </summary>
		public Rect Scale(double factor) => new Rect(Left * factor, Top * factor, Width * factor, Height * factor);
	}
}
