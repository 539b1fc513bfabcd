/*
 * Arrow style choices, numbered from 0 in declaration order.
 */
namespace GrapeCity.ActiveReports.Chart
{
	public enum ArrowType
	{
		None,
		Triangle,
		Lines,
		NoArrow, ArrowHead, ArrowTail
	}
}
