/*
 * Alignment positions, numbered from Center = 1, so the value 0 names no member.
 */
namespace GrapeCity.ActiveReports.Chart
{
	public enum Alignment
	{
		Center = 1,
		Top,
		Bottom,
		Left,
		Right,
		TopLeft,
		TopRight,
		BottomLeft,
		BottomRight,
		TopCenter, MiddleLeft, MiddleCenter, MiddleRight, BottomCenter
	}
}
