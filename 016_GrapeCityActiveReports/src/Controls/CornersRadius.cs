namespace GrapeCity.ActiveReports.Controls
{
	/// <summary>
	/// The radii of the corners of a rounded rectangle: a default one, and each corner's own when it is set.
	/// </summary>
	public struct CornersRadius
	{
		public CornersRadius(float defaultValue, float? topLeft, float? topRight, float? bottomLeft, float? bottomRight)
		{
			Default = defaultValue;
			TopLeft = topLeft;
			TopRight = topRight;
			BottomLeft = bottomLeft;
			BottomRight = bottomRight;
		}

		public float? Default { get; set; }

		public float? TopLeft { get; set; }

		public float? TopRight { get; set; }

		public float? BottomLeft { get; set; }

		public float? BottomRight { get; set; }
	}
}
