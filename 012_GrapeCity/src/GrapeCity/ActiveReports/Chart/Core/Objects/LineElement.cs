using GrapeCity.ActiveReports.Chart.Graphics;

namespace GrapeCity.ActiveReports.Chart.Core.Objects
{
	/// <summary>
	/// The style of a series drawn as a line.
	/// </summary>
	internal class LineElement : SeriesItem
	{
		public LineElement(Line line)
		{
			Line = line;
		}

		/// <summary>The line.</summary>
		public Line Line;

		/// <summary>How its segments meet.</summary>
		public LineJoin LineJoin = LineJoin.Round;
	}
}
