/*
 * Bar shapes with explicit values, so declaration order differs from numeric order.
 */
namespace GrapeCity.ActiveReports.Chart
{
	public enum BarType
	{
		Bar,
		Cone = 2,
		Custom = 4,
		Cylinder = 1,
		Pyramid = 3
	}
}
