using System.Collections.Generic;
using System.Drawing;
using GrapeCity.ActiveReports.Chart.Core.Draw;

namespace ActiveReports.Chart.Internal
{
	/// <summary>
	/// The state of laying out an area's series: the plot, its depth, and the layouts of the
	/// groups laid out so far.
	/// </summary>
	internal struct PlotState
	{
		public PlotState(RectangleF plot, float depth)
		{
			Plot = plot;
			Depth = depth;
			Layouts = new List<SeriesLayout>();
		}

		/// <summary>The plot, in pixels.</summary>
		public RectangleF Plot;

		/// <summary>The depth, in pixels.</summary>
		public float Depth;

		/// <summary>The layouts of the groups.</summary>
		public List<SeriesLayout> Layouts;
	}
}
