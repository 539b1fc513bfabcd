/*
 * Named color palettes; property browsers hide None and the Iceburg spelling through
 * Browsable(false).
 */
using System.ComponentModel;

namespace GrapeCity.ActiveReports.Chart
{
	public enum ColorPalette
	{
		[Browsable(false)]
		None,
		Default,
		Cascade,
		Springtime,
		[Browsable(false)]
		Iceburg,
		Iceberg,
		Confetti,
		Greens,
		Berries,
		Autumn,
		Murphy,
		Distinct
	}
}
