/*
 * Two base shapes: circular (0) and square (1).
 */
namespace GrapeCity.ActiveReports.Chart
{
	public enum BaseStyle
	{
		CircularBase,
		SquareBase
	}
}
