/*
 * Delegate for the pre-draw and post-draw events, which carry CustomDrawEventArgs.
 */
namespace GrapeCity.ActiveReports.Chart
{
	public delegate void CustomDrawEventHandler(object sender, CustomDrawEventArgs e);
}
