using System.Collections.Generic;
using GrapeCity.ActiveReports.Chart.Core.Draw;

namespace ActiveReports.Chart.Internal
{
	/// <summary>
	/// What a renderer lays out: the group's series against its X and Y axes.
	/// </summary>
	internal sealed class SeriesContext
	{
		public SeriesContext(Axis2 xAxis, Axis2 yAxis)
		{
			flb = xAxis;
			flc = yAxis;
		}

		/// <summary>The X axis.</summary>
		public Axis2 flb;

		/// <summary>The Y axis.</summary>
		public Axis2 flc;

		public List<SeriesData> Series { get; } = new List<SeriesData>();
	}
}
