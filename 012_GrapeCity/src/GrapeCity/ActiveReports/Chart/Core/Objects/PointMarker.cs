using GrapeCity.ActiveReports.Chart.Graphics;

namespace GrapeCity.ActiveReports.Chart.Core.Objects
{
	/// <summary>
	/// The style of one point of a financial series.
	/// </summary>
	internal sealed class PointMarker : LineElement
	{
		public PointMarker(Line line)
			: base(line)
		{
		}
	}
}
