/*
 * Chooses whether a funnel point's Y value sets its width or its height.
 */
namespace GrapeCity.ActiveReports.Chart
{
	public enum FunnelStyle
	{
		YIsWidth,
		YIsHeight
	}
}
