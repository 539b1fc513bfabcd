namespace GrapeCity.Documents.Svg
{
	/// <summary>
	/// The part of an SVG drawing's own coordinates that its viewport shows.
	/// </summary>
	public struct SvgViewBox
	{
		public SvgViewBox(float minX, float minY, float width, float height)
		{
			MinX = minX;
			MinY = minY;
			Width = width;
			Height = height;
		}

		public float MinX { get; }

		public float MinY { get; }

		public float Width { get; }

		public float Height { get; }
	}
}
