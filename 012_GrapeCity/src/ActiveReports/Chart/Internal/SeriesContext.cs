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
			XAxis = xAxis;
			YAxis = yAxis;
		}

		/// <summary>The X axis.</summary>
		public Axis2 XAxis;

		/// <summary>The Y axis.</summary>
		public Axis2 YAxis;

		public List<SeriesData> Series { get; } = new List<SeriesData>();
	}
}
