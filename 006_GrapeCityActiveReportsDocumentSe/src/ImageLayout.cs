namespace GrapeCity.ActiveReports.Document.Section.Annotations
{
	/// <summary>
	/// Specifies how an image is positioned within a component.
	/// </summary>
	public enum ImageLayout
	{
		/// <summary>
		/// The image is displayed in the center of the component and clipped if it is larger than the component.
		/// </summary>
		Zoom,
		/// <summary>
		/// The image is repeated until the container is filled.
		/// </summary>
		Tile,
		/// <summary>
		/// The image is stretched to fit the component dimensions.
		/// </summary>
		Stretch,
		/// <summary>
		/// The image is displayed in the center of the component.
		/// </summary>
		Center,
		/// <summary>
		/// The image is aligned with the middle-left side of the component.
		/// </summary>
		Left,
		/// <summary>
		/// The image is aligned with the top center of the component.
		/// </summary>
		Top,
		/// <summary>
		/// The image is aligned with the  right-center of the component.
		/// </summary>
		Right,
		/// <summary>
		/// The image is aligned with the  center-bottom part of the component.
		/// </summary>
		Bottom,
		/// <summary>
		/// The image is aligned with the top-left corner of the component.
		/// </summary>
		LeftTop,
		/// <summary>
		/// The image is aligned with the top-right corner of the component.
		/// </summary>
		RightTop,
		/// <summary>
		/// The image is aligned with the bottom-right corner of the component.
		/// </summary>
		RightBottom,
		/// <summary>
		/// The image is aligned with the bottom-left corner of the component.
		/// </summary>
		LeftBottom
	}
}
