/*
 * Internal choice between a custom calculation engine (0) and VB (1).
 */
namespace GrapeCity.ActiveReports.Chart
{
	internal enum CalcEngines
	{
		Custom,
		VB
	}
}
