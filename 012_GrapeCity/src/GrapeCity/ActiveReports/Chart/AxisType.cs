/*
 * Axis scale kinds, numbered from 0 in declaration order.
 */
namespace GrapeCity.ActiveReports.Chart
{
	public enum AxisType
	{
		Categorical,
		Numerical,
		Logarithmic,
		Category, Linear
	}
}
