using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Chart.Graphics
{
	/// <summary>
	/// The places of a drawn chart's points, for hit testing or HTML image maps.
	/// </summary>
	public sealed class ImageMap
	{
		public List<ImageMapArea> Areas { get; } = new List<ImageMapArea>();
	}
}
