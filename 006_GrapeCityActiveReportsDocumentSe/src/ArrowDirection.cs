namespace GrapeCity.ActiveReports.Document.Section.Annotations
{
	/// <summary>
	/// Specifies the direction of the ArrowHead.
	/// </summary>
	public enum ArrowDirection
	{
		/// <summary>
		/// Arrow points left (default).
		/// </summary>
		Left,
		/// <summary>
		/// Arrow points up.
		/// </summary>
		Top,
		/// <summary>
		/// Arrow points right.
		/// </summary>
		Right,
		/// <summary>
		/// Arrow points down.
		/// </summary>
		Bottom,
	}
}
