using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Chart
{
	/// <summary>
	/// A band of an area's wall along one axis, shown on the walls of the adjacent axes.
	/// </summary>
	public sealed class WallRange : Item
	{
		public AxisBase PrimaryAxis { get; set; }

		public List<AxisBase> AdjacentAxes { get; } = new List<AxisBase>();
	}
}
