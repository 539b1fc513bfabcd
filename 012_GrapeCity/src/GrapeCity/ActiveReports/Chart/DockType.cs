/*
 * Docking sides Top, Bottom, Left and Right, plus None, numbered from 0.
 */
namespace GrapeCity.ActiveReports.Chart
{
	public enum DockType
	{
		Top,
		Bottom,
		Left,
		Right,
		None
	}
}
