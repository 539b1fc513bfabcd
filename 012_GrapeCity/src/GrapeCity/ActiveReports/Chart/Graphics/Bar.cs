namespace GrapeCity.ActiveReports.Chart.Graphics
{
	/// <summary>
	/// The drawing surface an engine lays out on: its size in pixels and its zoom in percent.
	/// </summary>
	internal sealed class Bar
	{
		public Bar(int width, int height, int zoom)
		{
			Width = width;
			Height = height;
			Zoom = zoom;
		}

		public int Width { get; }

		public int Height { get; }

		public int Zoom { get; }
	}
}
