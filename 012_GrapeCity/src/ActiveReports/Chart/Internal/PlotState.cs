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
			ebh = plot;
			ebi = depth;
			ebf = new List<SeriesLayout>();
		}

		/// <summary>The plot, in pixels.</summary>
		public RectangleF ebh;

		/// <summary>The depth, in pixels.</summary>
		public float ebi;

		/// <summary>The layouts of the groups.</summary>
		public List<SeriesLayout> ebf;
	}
}
