using System;

namespace GrapeCity.ActiveReports.Chart
{
	/// <summary>
	/// What a draw call produces: the chart picture, its image map, or both.
	/// </summary>
	[Flags]
	public enum DrawParts
	{
		None = 0,
		Chart = 1,
		ImageMap = 2
	}
}
